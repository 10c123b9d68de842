using DogCommon;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class DogCommonTests
{
    [Fact]
    public void AttributableSavesAndLoadsBack()
    {
        Attributable a = new Attributable();
        a.set("speed", 2.5f);
        a.set("speed", 3.5f);
        a.set("jumps", 2);
        Attributable copy = new Attributable();
        copy.load(a.save());
        Assert.Equal(3.5f, copy.get("speed"));
        Assert.Equal(2, copy.get("jumps"));
        Assert.Equal(0, copy.get("missing"));
    }
}
