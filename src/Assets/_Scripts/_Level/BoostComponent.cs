/*
 * Binds a cheat-panel input field to one saved value, chosen by the component string. Start shows
 * the current value, and componentValueChanged writes the edited text back and then saves.
 */
using UnityEngine;
using UnityEngine.UI;

public class BoostComponent : MonoBehaviour
{
	public string component = default(string);
	private InputField inputField;

	private void Start()
	{
		inputField = GetComponent<InputField>();

		switch (component)
		{
			case "levelReached":
				// Shows the next level to play, which is one past the number of stored level
				// scores.
				inputField.text = (GameStateSaver.current.savedProperties.scoresByLevel.Count + 1).ToString();
				break;
			case "cloverGold":
				inputField.text = GameStateSaver.current.savedProperties.cloverGold.ToString();
				break;
			case "SPINS":
				inputField.text = GameStateSaver.current.savedProperties.superSpinCount.ToString();
				break;
			default:
				break;
		}
	}

	public void componentValueChanged()
	{
		int cloverGoldBeforeInput = 0;

		switch (component)
		{
			case "levelReached":
				GameStateSaver.current.savedProperties.scoresByLevel = new System.Collections.Generic.List<int>();
				// Example: an input of 5 gives 4, so four scores of 50000 are stored and every
				// ramp whose LEVELS_BEFORE_RAMP threshold is 4 or less is unlocked.
				// Convert.ToInt32 throws on non-numeric text.
				int levelReached = System.Convert.ToInt32(inputField.text) - 1;

				for (int i = 0; i < levelReached; i++)
				{
					GameStateSaver.current.savedProperties.scoresByLevel.Add(50000);
				}

				GameStateSaver.current.savedProperties.UnlockedRamps = new System.Collections.Generic.List<int>();

				for (int i = 0; i < GlobalVar.LEVELS_BEFORE_RAMP.Length; i++)
				{
					if (levelReached >= GlobalVar.LEVELS_BEFORE_RAMP[i])
					{
						GameStateSaver.current.savedProperties.UnlockedRamps.Add(GlobalVar.LEVELS_BEFORE_RAMP[i]);
					}
				}
				break;
			case "cloverGold":
				cloverGoldBeforeInput = GameStateSaver.current.savedProperties.cloverGold;

				GameStateSaver.current.savedProperties.cloverGold = System.Convert.ToInt32(inputField.text);
				// The reported amount is new gold minus old gold, so it is negative when the value
				// is lowered.
				GameAnalyticsSDK.GameAnalytics.NewResourceEvent(GameAnalyticsSDK.GAResourceFlowType.Source, "cloverGold", GameStateSaver.current.savedProperties.cloverGold - cloverGoldBeforeInput, "cloverGold", "Cheat_Panel");
				break;
			case "SPINS":
				GameStateSaver.current.savedProperties.superSpinCount = System.Convert.ToInt32(inputField.text);
				break;
			default: break;
		}

		// The save runs for every component value, including unknown ones that changed nothing.
		SaveLoad.Save();
	}
}
