/*
 * Builds the farm upgrade screen: Init hides every upgrade object, replays the upgrades already
 * counted as bought, then sets the upgrade button. A purchase, from a touch or from the flag
 * NewMetaState raises, spends through GameData, blinks the new object in with timed callbacks and
 * refreshes the button.
 */
using UnityEngine;
using UnityEngine.UI;

public class MetaGameState : DNGameState {
	/// <summary>
	/// Static so it lasts until the next Init, which clears it so the delayed purchase runs once
	/// per request.
	/// </summary>
	static bool needShowUpgradeAnimation;

	public Text starsTogoLabel;

	public GameObject upgradeHouse1;
	public GameObject upgradeHouse2;
	public GameObject upgradeHouse3;

	public GameObject upgradeBackground;
	public GameObject upgradeCow;

	public GameObject upgradeMill1;
	public GameObject upgradeMill2;
	public GameObject upgradeMill3;

	public GameObject upgradeTractor1;
	public GameObject upgradeTractor2;
	public GameObject upgradeTractor3;

	public GameObject upgradeClouds;
	public GameObject upgradeCorn;
	public GameObject upgradeSheep1;
	public GameObject upgradeSheep2;

	GameObject[] allUpgradeObjects;
	MetagameUpgrade[] upgrades;

	public DNGuiObject buttonUpgrade;
	public GameObject buttonUpgradeLocked;

	DNTimer blinkTimer;

	public static void NeedShowUpgradeAnimation() {
		needShowUpgradeAnimation = true;
	}

	public override void Init() {
		buttonUpgrade.SetHandler(OnUpgradeTouch);
		allUpgradeObjects = new GameObject[]{upgradeHouse1, upgradeHouse2, upgradeHouse3,
				upgradeBackground, upgradeCow, upgradeMill1, upgradeMill2,
				upgradeMill3, upgradeTractor1, upgradeTractor2, upgradeTractor3,
				upgradeClouds, upgradeCorn, upgradeSheep1, upgradeSheep2
			};
		// Index is purchase order, so the first GetUpgradesCount entries are the bought ones; a
		// non-null first object is the earlier stage, as Mill1 before Mill2.
		upgrades = new MetagameUpgrade[]{new MetagameUpgrade(null, upgradeHouse1),
				new MetagameUpgrade(null, upgradeBackground), new MetagameUpgrade(null, upgradeCow),
				new MetagameUpgrade(null, upgradeHouse2), new MetagameUpgrade(null, upgradeMill1),
				new MetagameUpgrade(null, upgradeTractor1), new MetagameUpgrade(null, upgradeClouds),
				new MetagameUpgrade(upgradeMill1, upgradeMill2), new MetagameUpgrade(null, upgradeCorn),
				new MetagameUpgrade(null, upgradeSheep1), new MetagameUpgrade(upgradeMill2, upgradeMill3),
				new MetagameUpgrade(upgradeTractor1, upgradeTractor2), new MetagameUpgrade(null, upgradeHouse3),
				new MetagameUpgrade(null, upgradeSheep2), new MetagameUpgrade(upgradeTractor2, upgradeTractor3)
			};

		foreach (GameObject g in allUpgradeObjects) {
			if (g) {
				g.SetActive(false);
			}
		}

		int level_num = GameData.GetInstance().GetUpgradesCount();
		for (int i = 0; i < level_num; i++) {
			upgrades[i].Apply();
		}
		if (needShowUpgradeAnimation) {
			needShowUpgradeAnimation = false;
			// Runs the same purchase path as a touch, 0.7 seconds after Init.
			AddGameObject(new DNTimer(OnUpgradeTouch, 0.7f, 1));
		}

		CalcUpgradeButtonState();
	}

	void OnUpgradeTouch() {
		if (GameData.GetInstance().CanUpgrade()) {
			NewMetaState.wasClosed = false;
			GameData.GetInstance().BuyUpgrade();
			// The count is read after BuyUpgrade, so count minus one is the last entry counted as
			// bought.
			ShowBlinkAnimation(upgrades[GameData.GetInstance().GetUpgradesCount() - 1]);
			CalcUpgradeButtonState();
		}
	}

	public void ShowBlinkAnimation(MetagameUpgrade upgrade) {
		// Eight toggles 0.2 seconds apart, from 0 to 1.4 seconds; counters 0 to 7 alternate the
		// two objects and the last, odd, leaves the new one shown.
		for (int i = 0; i < 8; i++) {
			// Copy i so each delegate captures its own counter; capturing the shared loop variable
			// would give every callback its final value, 8.
			int tmp = i;
			AddGameObject(new DNTimer(delegate() {
				ChangeBlinkVisible(upgrade.oldObject, upgrade.newObject, tmp);
			}, 0.2f * i, 1));
		}
	}

	void ChangeBlinkVisible(GameObject old_object, GameObject new_object, int counter) {
		if (old_object) {
			// Even counters show the old stage and hide the new, odd ones the reverse; with no old
			// stage only the new object flashes.
			old_object.SetActive(counter % 2 == 0);
		}
		new_object.SetActive(counter % 2 != 0);
		Utils.Haptic(iOSHapticFeedback.iOSFeedbackType.SelectionChange);
	}

	public void CalcUpgradeButtonState() {
		int upgrade_count = GameData.GetInstance().GetUpgradesCount();
		bool enough_money = GameData.GetInstance().Coins >= Constants.META_UPGRADE_COST;

		// Three states: buyable, all bought with both buttons hidden, or locked with the coins
		// still needed, so 3 coins short shows 3.
		if (upgrade_count < Constants.META_UPGRADES_COUNT && enough_money) {
			buttonUpgrade.gameObject.SetActive(true);
			buttonUpgradeLocked.gameObject.SetActive(false);
		} else if (upgrade_count == Constants.META_UPGRADES_COUNT) {
			buttonUpgrade.gameObject.SetActive(false);
			buttonUpgradeLocked.gameObject.SetActive(false);
		} else {
			buttonUpgrade.gameObject.SetActive(false);
			buttonUpgradeLocked.gameObject.SetActive(true);
			starsTogoLabel.text = (Constants.META_UPGRADE_COST - GameData.GetInstance().Coins).ToString();
		}
	}
}
