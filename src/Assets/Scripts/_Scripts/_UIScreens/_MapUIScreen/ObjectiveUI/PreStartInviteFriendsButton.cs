/*
 * Forwards an invite-friends click to the parent controller found in Start, using the
 * objective-screen controller if one exists and otherwise the result-screen one.
 */
using UnityEngine;

public class PreStartInviteFriendsButton : MonoBehaviour {

    private PreStartButtonsController buttonsControllerOnObjectiveScreen;
    private PostSuccess buttonsControllerOnResultScreen;

    void Start()
    {
        buttonsControllerOnObjectiveScreen = GetComponentInParent<PreStartButtonsController>();
        if (buttonsControllerOnObjectiveScreen == null)
        {
            buttonsControllerOnResultScreen = GetComponentInParent<PostSuccess>();
        }
    }

    public void inviteFriendsButtonHandler()
    {
        if (buttonsControllerOnObjectiveScreen != null)
        {
            buttonsControllerOnObjectiveScreen.FriendsButtonClicked();
        }
        else
        {
            // This branch runs whenever Start found no objective-screen controller.
            buttonsControllerOnResultScreen.FriendsButtonClicked();
        }
    }
}
