/*
 * Keeps a growable list of Vector3 values by index and writes or reads it as a binary file.
 * Reading an index past the end gives zero, and load always starts from an empty list.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// A list of positions, one a fixed step, saved as a count and then x y z of each.
/// </summary>
public class control_data
{
	private List<Vector3> m_values = new List<Vector3>();

	public void clear()
	{
		m_values.Clear();
	}

	public int getLength()
	{
		return m_values.Count;
	}

	public void set_value(int index, Vector3 value)
	{
		// Pads with zero vectors up to index: set_value(3, v) on an empty list gives four entries,
		// the last being v.
		while (m_values.Count <= index)
		{
			m_values.Add(Vector3.zero);
		}
		m_values[index] = value;
	}

	public Vector3 get_value(int index)
	{
		// Indexes past the end read as Vector3.zero.
		if (index < m_values.Count)
		{
			return m_values[index];
		}
		return Vector3.zero;
	}

	public void save(string path)
	{
		// The file is an int32 count followed by three floats per value, so two positions take 4 +
		// 24 = 28 bytes.
		BinaryWriter bw = new BinaryWriter(new FileStream(path, FileMode.Create, FileAccess.Write));
		bw.Write(m_values.Count);
		foreach (Vector3 v in m_values)
		{
			bw.Write(v.x);
			bw.Write(v.y);
			bw.Write(v.z);
		}
		bw.Close();
	}

	public void load(string path)
	{
		m_values.Clear();
		// A missing file leaves the list empty.
		if (!File.Exists(path))
		{
			return;
		}
		BinaryReader br = new BinaryReader(new FileStream(path, FileMode.Open, FileAccess.Read));
		int count = br.ReadInt32();
		for (int i = 0; i < count; i++)
		{
			m_values.Add(new Vector3(br.ReadSingle(), br.ReadSingle(), br.ReadSingle()));
		}
		br.Close();
	}
}
