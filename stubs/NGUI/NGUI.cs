// Replacement for the members of the NGUI plug-in that the scripts call: widgets keep their
// values, nothing is drawn.
using System.Collections.Generic;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public int width = 100;

	public int height = 20;
}

public class UILabel : UIWidget
{
	public string text = string.Empty;

	public bool applyGradient = false;

	public Color gradientTop = Color.white;

	public Color gradientBottom = Color.white;

	/// <summary>
	/// The height follows the text's lines, 20 a line.
	/// </summary>
	public void ProcessText()
	{
		height = text.Split('\n').Length * 20;
	}
}

public class UISprite : UIWidget
{
	public string spriteName = string.Empty;
}

public class UIButton : MonoBehaviour
{
	public string normalSprite = string.Empty;
}

public class UIInput : MonoBehaviour
{
	public string value = string.Empty;
}

public class UIProgressBar : MonoBehaviour
{
	public enum FillDirection
	{
		LeftToRight,
		RightToLeft,
		BottomToTop,
		TopToBottom
	}

	public FillDirection fillDirection = FillDirection.LeftToRight;

	public List<EventDelegate> onChange = new List<EventDelegate>();

	private float m_value = 0;

	/// <summary>
	/// Setting it runs onChange.
	/// </summary>
	public float value
	{
		get { return m_value; }
		set
		{
			m_value = value;
			EventDelegate.Execute(onChange);
		}
	}
}

public class UISlider : UIProgressBar
{
}

public class UIScrollBar : UISlider
{
}

public class UIScrollView : MonoBehaviour
{
	public void ResetPosition()
	{
		transform.localPosition = Vector3.zero;
	}
}

public class UIPanel : MonoBehaviour
{
	public Vector2 clipOffset;

	private float[] m_rect = new float[4];

	public void SetRect(float x, float y, float width, float height)
	{
		m_rect = new float[] { x, y, width, height };
	}
}

public class SpringPanel : MonoBehaviour
{
}

public class UICamera : MonoBehaviour
{
	public static Camera currentCamera = null;
}

/// <summary>
/// Sends functionName to target with the button's own GameObject when clicked.
/// </summary>
public class UIButtonMessage : MonoBehaviour
{
	public GameObject target;

	public string functionName;

	public void OnClick()
	{
		target.SendMessage(functionName, gameObject);
	}
}
