// Stand-in for the EasyFont text mesh plug-in: keeps the text the scripts set; nothing is drawn.
using UnityEngine;

public class EasyFontTextMesh : MonoBehaviour
{
    private string meshText = "";

    public string Text
    {
        get { return meshText; }
        set { meshText = value; }
    }
}
