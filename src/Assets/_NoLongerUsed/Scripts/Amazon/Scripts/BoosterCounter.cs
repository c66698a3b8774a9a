/*
 * Copies five saved booster counters into text labels every frame, reading them straight from
 * GameStateSaver.current.savedProperties so the labels follow any change without events. The swap
 * label shows changeCloversCount.
 */
using UnityEngine;

public class BoosterCounter : MonoBehaviour
{
	public TextMesh boosterShuffleCount;
	public TextMesh boosterSwapCount;
	public TextMesh boosterRemoveOneCount;
	public TextMesh boosterRemoveColorCount;
	public TextMesh boosterRemoveObstaclesCount;

	void Update()
	{
		boosterShuffleCount.text = GameStateSaver.current.savedProperties.shuffleCount.ToString();
		boosterSwapCount.text = GameStateSaver.current.savedProperties.changeCloversCount.ToString();
		boosterRemoveOneCount.text = GameStateSaver.current.savedProperties.removeOneCloverCount.ToString();
		boosterRemoveColorCount.text = GameStateSaver.current.savedProperties.removeColorCount.ToString();
		boosterRemoveObstaclesCount.text = GameStateSaver.current.savedProperties.removeObstaclesCount.ToString();
	}
}
