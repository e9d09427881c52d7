/*
 * Keeps one weight per expression index in a dictionary; indexes never set read as 0.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The girl's expression weights, 0 to 100, by expression index.
/// </summary>
public class editExpression : MonoBehaviour
{
	private Dictionary<int, float> m_expressions = new Dictionary<int, float>();

	public void setPoseExpression(int index, float value)
	{
		m_expressions[index] = value;
	}

	public float getPoseExpression(int index)
	{
		float value;
		return m_expressions.TryGetValue(index, out value) ? value : 0;
	}

	public void setPoseExpressionFromSlider(int index, float value)
	{
		// Slider values are scaled by 100, so 0.35 stores 35.
		setPoseExpression(index, value * 100);
	}
}
