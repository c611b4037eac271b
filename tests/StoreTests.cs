/*
 * Drives the unit upgrade store: HP and Rate buttons raise a unit's saved HP or lower its saved
 * rate, take coins, update the labels and hide the price at the maximum. ToStore opens the store
 * from a fresh save, so coins and unit stats start from the first-run values.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class StoreTests
{
	static StoreController ToStore()
	{
		Play.Start();
		Play.Do("wait 2.4", "click Store", "wait 0.3");
		return Play.Get<StoreController>("Main Camera");
	}

	/// <summary>
	/// Row 1 of a unit panel shows HP, row 2 Rate; in each, child 1 is the value and child 2 the
	/// upgrade button with its price label.
	/// </summary>
	static Transform Row(int unit, int row) => Play.Find("Unit" + unit).transform.GetChild(row);

	[Fact]
	public void UpgradesRaiseHpLowerRateChargeCoinsAndStopAtTheMaximum()
	{
		StoreController store = ToStore();
		Assert.Equal("10", Row(1, 1).GetChild(1).GetComponent<Text>().text);
		Assert.Equal("3.0 Sn", Row(1, 2).GetChild(1).GetComponent<Text>().text);
		Assert.Equal("10", Row(1, 1).GetChild(2).GetChild(1).GetChild(1).GetComponent<Text>().text);
		Assert.Equal("15", Row(2, 1).GetChild(2).GetChild(1).GetChild(1).GetComponent<Text>().text);

		// The first HP upgrade costs 10: HP 10 to 15 and coins 100 to 90, and the next price shows
		// 20.
		Play.Do("click HP1", "wait 0.2");
		Assert.Equal(15, PlayerPrefs.GetInt("Unit1_HP"));
		Assert.Equal(90, store.playerCoin);
		Assert.Equal("15", Row(1, 1).GetChild(1).GetComponent<Text>().text);
		Assert.Equal("20", Row(1, 1).GetChild(2).GetChild(1).GetChild(1).GetComponent<Text>().text);
		Assert.True(Play.Active("Upgrade(Clone)"));
		Assert.Equal("Effect", Play.Find("Upgrade(Clone)").transform.parent.name);

		// Rate drops by 0.5 from 3.0 for 10 coins, taking coins to 80.
		Play.Do("click Rate1", "wait 1");
		Assert.Equal(2.5f, PlayerPrefs.GetFloat("Unit1_RATE"));
		Assert.Equal(80, store.playerCoin);
		Assert.Equal("2.5 Sn", Row(1, 2).GetChild(1).GetComponent<Text>().text);

		// The second HP upgrade costs 20 and reaches 20, the top: the button turns off and its
		// price is hidden, so another click changes nothing.
		Play.Do("click HP1", "wait 0.2");
		Assert.Equal(20, PlayerPrefs.GetInt("Unit1_HP"));
		Assert.Equal(60, store.playerCoin);
		Assert.Equal("Maksimum", Row(1, 1).GetChild(2).GetChild(0).GetComponent<Text>().text);
		Assert.False(Row(1, 1).GetChild(2).GetComponent<Button>().interactable);
		Assert.False(Row(1, 1).GetChild(2).GetChild(1).gameObject.activeSelf);
		Play.Do("click HP1");
		Assert.Equal(20, PlayerPrefs.GetInt("Unit1_HP"));

		Play.Do("click ScrollDown", "wait 0.3");
		Assert.True(Play.Get<RectTransform>("Units").anchoredPosition.y > 0);
		Play.Do("click Back", "wait 0.1");
		Assert.Contains("scene Menu", Play.Log.ToString());
		// Coins spent are kept when the store is opened again.
		Play.Do("click Store", "wait 0.1");
		Assert.Equal(60, Play.Get<StoreController>("Main Camera").playerCoin);
	}

	[Fact]
	public void ButtonsTurnOffWhenThePriceIsMoreThanTheCoinsLeft()
	{
		StoreController store = ToStore();
		// These three upgrades spend all 100 coins, so no HP or Rate button stays clickable.
		Play.Do("click HP4", "click HP4", "click Rate4");
		Assert.Equal(0, store.playerCoin);
		Assert.All(Player.SceneObjects.Where(g => g.name.StartsWith("HP") || g.name.StartsWith("Rate")).Select(g => g.GetComponent<Button>()).Where(b => b != null),
			b => Assert.False(b.interactable));
	}
}
