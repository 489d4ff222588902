using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class SaveTests
{
	public SaveTests() { Engine.Reset(); }

	static Save_score NewSave()
	{
		Save_score saves = null;
		Engine.Build(() => { saves = Scenes.Add<Save_score>("SaveScore"); saves.gameObject.AddComponent<AudioSource>(); });
		Engine.Frames(1);
		return saves;
	}

	[Fact]
	public void AnExistingSaveIsLoadedAndMoneyIsSaved()
	{
		PlayerPrefs.SetInt("Area_1_LevelsUnlocked", 3);
		PlayerPrefs.SetInt("Money", 250);
		Save_score saves = NewSave();
		Assert.Equal(3, saves.Area_1_LevelsUnlocked);
		Assert.Equal(250, saves.Money);
		saves.AddMoney(50);
		Assert.Equal(300, PlayerPrefs.GetInt("Money"));
	}
}
