// Small working replacement for NGUI's widgets and its event listener, written from their callers:
// only the members that src/ and the example use.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    public float alpha = 1f;
}

public class UILabel : UIWidget
{
    public string text;
}

public class UISprite : UIWidget
{
}

public class UIEventListener : MonoBehaviour
{
    public delegate void VoidDelegate(GameObject go);
    public delegate void VectorDelegate(GameObject go, Vector2 delta);

    public VoidDelegate onClick;
    public VoidDelegate onDragStart;
    public VectorDelegate onDrag;
    public VoidDelegate onDragEnd;
}
