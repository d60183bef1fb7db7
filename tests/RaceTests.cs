using System.Linq;
using UnityEngine;
using Xunit;

public class RaceTests
{
	public RaceTests()
	{
		TestHost.Reset();
		IRDSStatistics.Reset();
	}

	[Fact]
	public void Humo()
	{
		RaceManager rm = TestHost.BuildRaceScene();
		Host.Frames(3);
		Assert.Empty(Debug.errors);
	}
}
