// Replacement for NGUI's EventDelegate: calls a method of the target by name, public or private,
// with parameters sized from that method.
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public class EventDelegate
{
	public class Parameter
	{
		private object m_value;

		private Object m_obj;

		private string m_field;

		public Parameter()
		{
		}

		public Parameter(object value)
		{
			m_value = value;
		}

		/// <summary>
		/// The field or property is read each time the delegate runs.
		/// </summary>
		public Parameter(Object obj, string field)
		{
			m_obj = obj;
			m_field = field;
		}

		public object value
		{
			get
			{
				if (m_field != null)
				{
					PropertyInfo p = m_obj.GetType().GetProperty(m_field);
					return p != null ? p.GetValue(m_obj) : m_obj.GetType().GetField(m_field).GetValue(m_obj);
				}
				return m_value;
			}
			set { m_value = value; }
		}
	}

	public MonoBehaviour target;

	public string methodName;

	private Parameter[] m_parameters;

	private MethodInfo method
	{
		get { return Host.FindMethod(target.GetType(), methodName); }
	}

	public Parameter[] parameters
	{
		get
		{
			if (m_parameters == null)
			{
				m_parameters = new Parameter[method.GetParameters().Length];
				for (int i = 0; i < m_parameters.Length; i++)
				{
					m_parameters[i] = new Parameter();
				}
			}
			return m_parameters;
		}
	}

	public void Execute()
	{
		object[] args = new object[parameters.Length];
		for (int i = 0; i < args.Length; i++)
		{
			args[i] = parameters[i].value;
		}
		Host.InvokeMethod(method, target, args);
	}

	public static void Execute(List<EventDelegate> list)
	{
		foreach (EventDelegate d in list.ToArray())
		{
			d.Execute();
		}
	}
}
