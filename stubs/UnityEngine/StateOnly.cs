// A plain stand-in for the Unity engine API, written for this project: types that only keep
// state, as there is no renderer or audio (Animation, ParticleSystem, AudioSource, Gizmos,
// textures, Renderer's material), plus Debug and GUI.Button.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum WrapMode
    {
        Default = 0,
        Loop = 2
    }

    // Records the clip last asked for.
    public class Animation : Behaviour
    {
        public WrapMode wrapMode { get; set; }
        public string lastPlayed { get; private set; }

        public void Play(string animation)
        {
            lastPlayed = animation;
        }

        public void CrossFade(string animation)
        {
            lastPlayed = animation;
        }

        public void Stop()
        {
        }
    }

    public class AnimationState
    {
    }

    public class ParticleSystem : Component
    {
        public void Play()
        {
        }
    }

    public class AudioSource : Behaviour
    {
        public float volume { get; set; } = 1f;
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
        }

        public void Stop()
        {
            isPlaying = false;
        }
    }

    public class AudioListener : Behaviour
    {
    }

    public static class Gizmos
    {
        public static Color color { get; set; }

        public static void DrawSphere(Vector3 center, float radius)
        {
        }
    }

    public static class Debug
    {
        // Through EngineHost.Log; null prints as "Null".
        public static void Log(object message)
        {
            if (EngineHost.Log != null)
                EngineHost.Log(message == null ? "Null" : message.ToString());
        }

        public static void DrawRay(Vector3 start, Vector3 dir, Color color)
        {
        }

        public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration)
        {
        }
    }

    public static class GUI
    {
        // Labels the host pressed (EngineHost.PressGuiButton) for this frame's OnGUI.
        internal static readonly List<string> pressed = new List<string>();

        // True once for a label the host pressed.
        public static bool Button(Rect position, string text)
        {
            return pressed.Remove(text);
        }
    }

    public enum TextureFormat
    {
        RGBA32 = 4,
        ARGB32 = 5
    }

    public class Texture2D : Object
    {
        public Texture2D(int width, int height, TextureFormat format, bool mipmap)
        {
            this.width = width;
            this.height = height;
        }

        public int width { get; private set; }
        public int height { get; private set; }

        // Takes the size from a PNG's IHDR header; false (size unchanged) for anything else.
        public bool LoadImage(byte[] data)
        {
            byte[] signature = { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A };
            if (data == null || data.Length < 24)
                return false;
            for (int i = 0; i < 8; i++)
                if (data[i] != signature[i])
                    return false;
            if (data[12] != 'I' || data[13] != 'H' || data[14] != 'D' || data[15] != 'R')
                return false;
            width = BigEndian(data, 16);
            height = BigEndian(data, 20);
            return true;
        }

        static int BigEndian(byte[] b, int at)
        {
            return (b[at] << 24) | (b[at + 1] << 16) | (b[at + 2] << 8) | b[at + 3];
        }
    }

    public class Material : Object
    {
    }

    // Keeps the material it is given.
    public class Renderer : Component
    {
        public Material material { get; set; }
    }
}
