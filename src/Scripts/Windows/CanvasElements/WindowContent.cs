/*
 * Lets subclass button handlers claim a per-instance flag, so later claims return false until
 * ReleaseButtonActions resets it.
 */
using UnityEngine;

public class WindowContent : MonoBehaviour {

    bool buttonActionsEnabled = true;

    protected bool AquireButtonAction()
    {
        if (buttonActionsEnabled) {
            buttonActionsEnabled = false;
            return true;
        }

        return false;
    }

    protected void ReleaseButtonActions() { buttonActionsEnabled = true;  }
}
