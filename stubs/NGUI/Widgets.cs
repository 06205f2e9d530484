// Stand-in for the NGUI UI kit: the widgets (UIWidget, UISprite, UILabel, UITexture), UIAtlas,
// UIRoot, UIPanel, UIScrollView and the progress bar and slider. They keep their state; nothing is drawn.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    public Color color = Color.white;
    public int width = 100, height = 100;

    public float alpha
    {
        get { return color.a; }
        set { Color c = color; c.a = value; color = c; }
    }
}

public class UISprite : UIWidget
{
    public UIAtlas atlas;
    public string spriteName;
    public float fillAmount = 1;

    // There is no sprite data here, so the size stays as it is.
    public void MakePixelPerfect() { }
}

public class UILabel : UIWidget
{
    public string text = "";
}

public class UITexture : UIWidget
{
    public Texture mainTexture;
}

public class UIAtlas : MonoBehaviour { }

public class UIRoot : MonoBehaviour { }

public class UIPanel : MonoBehaviour
{
    public Vector2 clipOffset;
    public float alpha = 1;
}

public class UIScrollView : MonoBehaviour
{
    public UIPanel panel { get { return GetComponent<UIPanel>(); } }
}

public class UIProgressBar : MonoBehaviour
{
    [SerializeField] protected float mValue = 1;

    public float value
    {
        get { return mValue; }
        set { mValue = Mathf.Clamp01(value); }
    }
}

public class UISlider : UIProgressBar { }
