/*
 * Callback contract receiving a Switch and its new boolean value on change.
 */
using peldador.Cydevex.Objects;

public interface ISwitchListener
{
    void OnSwitchValueChanged(Switch switchBehaviour, bool value);
}
