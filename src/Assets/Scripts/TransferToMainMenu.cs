using UnityEngine;

// On the camera of the start-up scene, disabled until LocalisationController has the texts ready; then it opens the main menu.
public class TransferToMainMenu : MonoBehaviour
{
    void Start()
    {
        Application.LoadLevel(GlobalVar.MAIN_MENU_LEVEL_INDEX);
    }
}
