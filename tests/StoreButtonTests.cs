using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class StoreButtonTests
{
	[Fact]
	public void ChangeStateShowsTheChildrenThatTheStateNames()
	{
		EngineHost.Reset();
		GameObject button = new GameObject("BenchPressButton");
		button.AddComponent<BuyButtonid>();
		GameObject buy = Child(button, "Buy"), buyLock = Child(button, "BuyLock"), use = Child(button, "Use");

		button.SendMessage("changeState", "Locked");
		Assert.True(buyLock.activeSelf);
		Assert.False(buy.activeSelf);

		button.SendMessage("changeState", "Unused");
		Assert.True(use.activeSelf);
		Assert.False(buy.activeSelf);
		Assert.False(buyLock.activeSelf);

		button.SendMessage("changeState", "Used");
		Assert.True(buyLock.activeSelf);
		Assert.False(use.activeSelf);

		button.SendMessage("changeState", "Available");
		Assert.True(buy.activeSelf);
		Assert.False(buyLock.activeSelf);
		Assert.False(use.activeSelf);
	}

	static GameObject Child(GameObject parent, string name)
	{
		GameObject child = new GameObject(name);
		child.transform.parent = parent.transform;
		return child;
	}
}
