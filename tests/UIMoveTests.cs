using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class UIMoveTests
{
    [Fact]
    public void ReachesItsTargetAfterFiveFrames()
    {
        Engine.Reset();
        // The moves wait on GM's shared frame wait; GM itself stays asleep without a scene.
        GM.Instance.gameObject.SetActive(false);
        UIMove move = new GameObject("Button").AddComponent<UIMove>();
        move.MoveStart(true, 400);
        // One fifth of the way at once and one more each frame, then the snap.
        Engine.Frame();
        Engine.Frame();
        Assert.Equal(240, move.transform.localPosition.x);
        for (int i = 0; i < 3; i++)
            Engine.Frame();
        Assert.Equal(400, move.transform.localPosition.x);
    }
}
