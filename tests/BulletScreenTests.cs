using UnityEngine;
using UnityEngine.UI;
using Xunit;

// One class, as the frame loop is static.
public class BulletScreenTests
{
    // Batch two finds list empty.
    static readonly string[] texts = { "a", "b", "c" };

    static BulletScreen Run(int frames)
    {
        var screen = Program.StartScene(texts);
        for (int i = 0; i < frames; i++)
            Player.Frame(0.1f);
        // Each text stands in a row or in list.
        Assert.Equal(texts, Program.Rows(screen).SelectMany(row => row).Concat(screen.list).Order());
        return screen;
    }

    [Fact]
    public void StartShowsOneTextARow() => Assert.All(Program.Rows(Run(0)), row => Assert.Single(row));

    [Fact]
    public void EndedElementsGoBackToPool()
    {
        var pool = Run(35).transform.Find("Panel/Pool");
        Assert.Equal(3, pool.childCount);
        for (int i = 0; i < 3; i++)
            Assert.Null(pool.GetChild(i).GetComponent<Text>().text);
    }

    // The third batch takes pooled elements.
    [Fact]
    public void PooledElementsGoIntoRows() => Run(45);

    [Fact]
    public void NetworkTimeIsNow() =>
        Assert.InRange(Program.NetworkTime(), DateTime.Now.AddSeconds(-2), DateTime.Now.AddSeconds(2));
}
