// Stand-in for NGUI's widgets: each keeps the values it is given; nothing is drawn. What the
// screen shows is read off them (see ../../../shared/STANDIN.md).
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public float alpha = 1f;
	public Color color = Color.white;
}

public class UILabel : UIWidget
{
	public string text = "";
	public Color gradientTop = Color.white;
	public Color gradientBottom = Color.white;
}

public class UISprite : UIWidget
{
	public string spriteName = "";
}

/// <summary>A disabled button takes no touches (the host checks isEnabled).</summary>
public class UIButton : MonoBehaviour
{
	public string normalSprite = "";
	public string hoverSprite = "";
	public string pressedSprite = "";
	public string disabledSprite = "";
	public bool isEnabled = true;
}

public class UIProgressBar : MonoBehaviour
{
	public float value = 1f;
}

public class UIFollowTarget : MonoBehaviour
{
	public Transform target;
	public Camera gameCamera;
	public Camera uiCamera;
	public bool disableIfInvisible = true;
}
