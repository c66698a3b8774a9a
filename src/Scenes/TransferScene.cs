using UnityEngine;

// The transfer scenes (TransferToMap, TransferToGame, TransferToMainMenu) in their plainest form: load the next scene.
public class TransferScene : MonoBehaviour
{
    public string next;

    public static void Build(string next)
    {
        new GameObject("Transfer").AddComponent<TransferScene>().next = next;
    }

    void Start()
    {
        Application.LoadLevel(next);
    }
}
