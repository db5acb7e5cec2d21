/*
 * Unit checks of the helper types DictWithList, Range and FreqBool. Test parallelisation is turned
 * off for the whole assembly, since every test class drives the same static Host and singletons.
 */
using System;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class RuleTests : Play
{
	[Fact]
	public void DictWithListThrowsOnMissingKeys ()
	{
		DictWithList<string, int> d = new DictWithList<string, int>();
		d.Add("a", 1);
		d["a"] = 2;
		Assert.Equal(2, d["a"]);
		// Every use of a missing key throws a plain Exception: read, write, remove, rename, and
		// reverse lookup of a value not present.
		Assert.Throws<Exception>(() => d["b"]);
		Assert.Throws<Exception>(() => d["b"] = 1);
		Assert.Throws<Exception>(() => d.Remove("b"));
		Assert.Throws<Exception>(() => d.ReplaceKey("b", "c"));
		Assert.Throws<Exception>(() => d.GetKey(5));
		// After key a is renamed to c, value 2 maps back to key c.
		d.ReplaceKey("a", "c");
		Assert.Equal("c", d.GetKey(2));
	}

	[Fact]
	public void RangeCountsBothEndsInside ()
	{
		Range r = new Range(2, 5);
		// For the range 2..5, d is 3 and both ends count as inside.
		Assert.Equal(3, r.d);
		Assert.True(r.Contains(2) && r.Contains(5) && r.Contains(3.5f));
		Assert.False(r.Contains(1.99f) || r.Contains(5.01f));
		// The copy constructor gives an independent range, so changing c.v1 leaves r.v1 at 5.
		Range c = new Range(r);
		c.v1 = 9;
		Assert.Equal(5, r.v1);
	}

	[Fact]
	public void FreqBoolFiresOnceEachRandomInterval ()
	{
		Start("Start");
		FreqBool f = new FreqBool(1, 0.2f, 3);
		Assert.Equal(0, f.iState);
		int fired = 0, frames = 0;
		while (fired == 0) {
			Host.Frames(1);
			frames++;
			if (f.Check()) fired++;
		}
		// The first firing must come after 40 to 61 frames, and iState counts firings.
		Assert.InRange(frames, 40, 61);
		Assert.Equal(1, f.iState);
		// A Check right after firing is false, and 61 more frames bring the second firing.
		Assert.False(f.Check());
		Host.Frames(61);
		Assert.True(f.Check());
		Assert.Equal(2, f.iState);
	}
}
