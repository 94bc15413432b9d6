using Xunit;
using UnityEngine;

public class MenuTests {
	[Fact]
	public void FirstLaunchGoesToTheTutorialBattleWithTheLanguagePopupAndLaterLaunchesOpenTheMenu() {
		Launch launch = new Launch();
		string first = launch.Start("screen");
		Assert.True(first.Contains("level: LocationTutorial"), first);
		Assert.Contains("popup: popupLanguage", first);
		string ok = launch.Play("tap OkButton\nwait 2\nscreen");
		Assert.Contains("popup: popupTutorial", ok);
		Assert.Contains("level: MainMenu", launch.Start("screen"));
		Assert.Equal(0, EngineHost.exceptions);
	}
}
