using UnityEngine;
using Xunit;

/// <summary>
/// The rules the play rests on, on the objects of the running game: the platform an item belongs
/// to, the money after a retry, and the merge of saved progress.
/// </summary>
public class RuleTests : GameTest {

	[Fact]
	public void GetMyPlatformPicksTheSlotByHeightBand () {
		PlatformManager manager = GameManager.platformManager;
		Platform[] slots = manager.Platforms;
		// Each band starts 0.1 below its lane's height.
		float down = PlatformManager.downInitialPosition.y - 0.1f;
		float middle = PlatformManager.middleInitialPosition.y - 0.1f;
		float up = PlatformManager.upInitialPosition.y - 0.1f;
		System.Func<float, Platform> at = y => manager.GetMyPlatform(new Vector2(0, y));

		Assert.Same(slots[2], at(down));
		Assert.Same(slots[2], at(GameScene.Down));
		Assert.Same(slots[2], at(middle - 0.01f));
		Assert.Same(slots[1], at(middle));
		Assert.Same(slots[1], at(GameScene.Mid));
		Assert.Same(slots[1], at(up - 0.01f));
		Assert.Same(slots[0], at(up));
		Assert.Same(slots[0], at(GameScene.Up));
		// Below the Down band: the first slot.
		Assert.Same(slots[0], at(down - 0.01f));
		Assert.Same(slots[0], at(-20));
	}

	[Fact]
	public void MoneyGoesBackToTheLastCheckpointOrToZero () {
		MoneyCollector collector = GameManager.moneyCollector;
		MoneyCollector.MoneyCollected = 3;
		collector.UpdateCheckPointMoneyCollected();
		MoneyCollector.MoneyCollected = 5;
		collector.ResetMoney(false);
		Assert.Equal(3, MoneyCollector.MoneyCollected);

		MoneyCollector.MoneyCollected = 5;
		collector.ResetMoney(true);
		Assert.Equal(0, MoneyCollector.MoneyCollected);
		// The full reset dropped the checkpoint's amount too.
		MoneyCollector.MoneyCollected = 5;
		collector.ResetMoney(false);
		Assert.Equal(0, MoneyCollector.MoneyCollected);
	}

	[Fact]
	public void LevelProgressOnlyGrows () {
		game.UpdateLevelData(0, true, true, 5, true, true);
		game.UpdateLevelData(0, false, false, 3, false, false);
		LevelData first = game.levelsData.levelsData[0];
		Assert.True(first.levelUnlocked && first.levelCompleted && first.allMoneyCollected && first.perfecRun);
		Assert.Equal(5, first.moneyCollected);
		game.UpdateLevelData(0, true, true, 7, false, false);
		Assert.Equal(7, first.moneyCollected);
		Assert.True(first.allMoneyCollected && first.perfecRun);

		// The short form only unlocks.
		game.UpdateLevelData(1, true);
		LevelData second = game.levelsData.levelsData[1];
		Assert.True(second.levelUnlocked);
		Assert.False(second.levelCompleted || second.allMoneyCollected || second.perfecRun);
		Assert.Equal(0, second.moneyCollected);

		// Past the last track: ignored.
		game.UpdateLevelData(2, true, true, 9, true, true);
		Assert.Equal(2, game.levelsData.levelsData.Length);
		Assert.False(second.levelCompleted);
	}
}
