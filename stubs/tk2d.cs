// Stand-in for the 2D Toolkit UI plug-in (tk2d): only the members that the game's scripts call. A pressed UI item
// sends its method name to its target's scripts, with itself where the method takes one.
using UnityEngine;

public class tk2dUIItem : MonoBehaviour
{
    public GameObject sendMessageTarget;
    public string[] messages;    // the methods that pressing this item can send

    public virtual void Press(string message)
    {
        if (enabled) sendMessageTarget.SendMessage(message, this);
    }
}

// A toggle flips before it sends its message.
public class tk2dUIToggleButton : tk2dUIItem
{
    public bool IsOn = true;

    public override void Press(string message)
    {
        if (enabled) IsOn = !IsOn;
        base.Press(message);
    }
}

public class tk2dUIProgressBar : MonoBehaviour
{
    public float Value;
}

public class tk2dSprite : MonoBehaviour
{
    public Color color = Color.white;
}

public class tk2dButton : MonoBehaviour
{
    public delegate void ButtonHandlerDelegate(tk2dButton source);
    public event ButtonHandlerDelegate ButtonDownEvent;
    public event ButtonHandlerDelegate ButtonUpEvent;

    public void Down() { ButtonDownEvent?.Invoke(this); }
    public void Up() { ButtonUpEvent?.Invoke(this); }
}
