// Stand-in for the Unity engine's WWW and WWWForm: a real HTTP POST of the form's fields.
using System;
using System.Collections.Generic;
using System.Net.Http;

namespace UnityEngine
{
	public class WWWForm
	{
		internal List<KeyValuePair<string, string>> m_fields = new List<KeyValuePair<string, string>>();

		public void AddField(string fieldName, string value)
		{
			m_fields.Add(new KeyValuePair<string, string>(fieldName, value));
		}
	}

	/// <summary>
	/// The request is done when the constructor returns; error stays null when the server answered.
	/// </summary>
	public class WWW
	{
		public string text = string.Empty;

		public string error = null;

		public WWW(string url, WWWForm form)
		{
			try
			{
				using (HttpClient client = new HttpClient())
				{
					client.Timeout = TimeSpan.FromSeconds(10);
					HttpResponseMessage answer = client.PostAsync(url, new FormUrlEncodedContent(form.m_fields)).Result;
					text = answer.Content.ReadAsStringAsync().Result;
				}
			}
			catch (Exception e)
			{
				error = e.GetBaseException().Message;
			}
		}
	}
}
