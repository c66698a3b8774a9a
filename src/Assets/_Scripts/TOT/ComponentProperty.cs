/*
 * Wraps a Transform and caches its Button, Image, Text and RectTransform, so Card can reach a
 * child's UI parts without repeated GetComponent calls.
 */
using UnityEngine;
using UnityEngine.UI;

namespace TOT
{
  public class ComponentProperty
  {
    Transform _from;
    Button _btn;
    Image _img;
    Text _txt;
    RectTransform _rectTransform;

    /// <summary>
    /// Components are fetched once here; one missing at construction stays null, and one added
    /// later is not seen.
    /// </summary>
    public ComponentProperty(Transform transform)
    {
      _from = transform;
      _btn = _from.GetComponent<Button>();
      _img = _from.GetComponent<Image>();
      _txt = _from.GetComponent<Text>();
      _rectTransform = _from.GetComponent<RectTransform>();
    }

    public Transform Transform
    {
      get { return _from; }
    }

    public Button Button
    {
      get { return _btn; }
    }

    public Image Image
    {
      get { return _img; }
    }

    public Text Text
    {
      get { return _txt; }
    }

    public GameObject GameObject
    {
      get { return Transform.gameObject; }
    }

    public RectTransform RectTransform
    {
      get { return _rectTransform; }
    }
  }

}
