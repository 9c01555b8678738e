using UnityEngine;
using Xunit;

public class JobTests
{
	[Fact]
	public void Job01_TitleStoresTextsAndLanguageAndOpensTutorial()
	{
		using Play p = new Play(SystemLanguage.Japanese);
		p.Do("send Common TransitionScean", "wait 1.5");
		Assert.Equal("Tutorial", Application.loadedLevelName);
		Assert.Equal(1, PlayerPrefs.GetInt("KEY_LANGUAGE"));
		Assert.Equal("10/10/10/0", PlayerPrefs.GetString("TEXT_AD"));
		Assert.Equal(21, PlayerPrefs.GetString("TEXT_GOD").Split('/').Length);
	}
}
