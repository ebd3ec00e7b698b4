/*
 * Drives the CoRoutineTest scene with wait commands to check that its log lines come when 10
 * seconds and then 30 seconds have passed.
 */
using Xunit;

public class CoRoutineTests : Play
{
	[Fact]
	public void LogsFiveLinesWithTheWaitsEndingAtTenAndThirtySeconds ()
	{
		Assert.Equal("About to StartCoroutine\nabout to yield return WaitForSeconds(1)\nBack from StartCoroutine\n",
			Start("CoRoutineTest", "wait 9.9").Replace("\r", ""));
		Assert.Equal("Just waited 10 second\n", Do("wait 0.2").Replace("\r", ""));
		Assert.Empty(Do("wait 19.8"));
		Assert.Equal("Just waited another 20  second\n", Do("wait 0.2").Replace("\r", ""));
	}
}
