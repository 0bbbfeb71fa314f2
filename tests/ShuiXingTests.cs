// The ShuiXing job: the mass items fall onto the mass plane and are stood back; the tip counts taps.
using UnityEngine;
using Xunit;

public class ShuiXingTests
{
	[Fact]
	public void ItemsTouchThePlaneAndStandBackWhileTheTipCountsEachTap()
	{
		Run.Scene("ShuiXing");
		Transform[] items = { GameObject.Find("MassItem1").transform, GameObject.Find("MassItem2").transform };
		Vector3[] start = { items[0].position, items[1].position };
		float[] lowest = { start[0].y, start[1].y };
		for (int f = 0; f < 180; f++)
		{
			Player.Frame();
			for (int i = 0; i < 2; i++) lowest[i] = System.Math.Min(lowest[i], items[i].position.y);
		}
		Game.Tap("OperationTip");
		Game.Tap("OperationTip");
		Game.Wait(1);
		for (int i = 0; i < 2; i++)
		{
			Assert.True(lowest[i] < -2);
			Assert.Equal(start[i], items[i].position);
			Rigidbody body = items[i].GetComponent<Rigidbody>();
			Assert.True(body.isKinematic && !body.useGravity);
		}
		Assert.Equal(2, Run.Lines("event 拟人水星-平衡桶-点击操作提示").Length);
		Assert.False(Run.Said("exception"));
	}
}
