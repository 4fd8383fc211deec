using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// An on/off switch of the settings. A tap flips it and raises onValueChanged with the new value;
/// setting isOn from code only moves the knob.
/// </summary>
public class Switch : MonoBehaviour
{
    public GameObject knob;
    public UnityEvent<bool> onValueChanged = new UnityEvent<bool>();

    private bool on;

    public bool isOn
    {
        get { return on; }
        set
        {
            on = value;
            knob.SetActive(value);
        }
    }

    public void OnClick()
    {
        isOn = !isOn;
        onValueChanged.Invoke(isOn);
    }
}
