using System;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class RuleTests
{
	[Fact]
	public void DictWithListThrowsOnMissingKeys ()
	{
		DictWithList<string, int> d = new DictWithList<string, int>();
		d.Add("a", 1);
		d["a"] = 2;
		Assert.Equal(2, d["a"]);
		Assert.Throws<Exception>(() => d["b"]);
		Assert.Throws<Exception>(() => d["b"] = 1);
		Assert.Throws<Exception>(() => d.Remove("b"));
		Assert.Throws<Exception>(() => d.ReplaceKey("b", "c"));
		Assert.Throws<Exception>(() => d.GetKey(5));
		d.ReplaceKey("a", "c");
		Assert.Equal("c", d.GetKey(2));
	}
}
