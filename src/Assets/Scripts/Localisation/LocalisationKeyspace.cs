/*
 * Base component that writes the translation of key, looked up by its ToString name, onto a
 * TextMesh or UI Text when Start runs.
 */
using UnityEngine;

public abstract class LocalisationKeyspace<T> : MonoBehaviour {

    public T key;

    protected LocalisationKeyspace() {
    }

    // Use this for initialization
    void Start() {
        setStringToComponent();
    }

    /// <summary>
    /// When both components exist, TextMesh takes priority. If neither exists, an error is logged.
    /// </summary>
    protected void setStringToComponent() {
        string str = LocalisationController.getStringForCurrentLanguage(key.ToString());

        var textMesh = GetComponent<TextMesh>();
        var text = GetComponent<UnityEngine.UI.Text>();

        if (textMesh != null) {
            textMesh.text = str;
        } else if (text != null) {
            text.text = str;
        } else {
            Debug.LogError("No Text nor TextMesh component on gameObject " + gameObject.name);
        }
    }

}
