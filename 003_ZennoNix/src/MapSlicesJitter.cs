/*
 * Shakes each direct child of this object: Start records every child's local position, and each
 * frame Update sets it to that position plus a random offset.
 */
using UnityEngine;
using System.Collections.Generic;

public class MapSlicesJitter : MonoBehaviour
{
	Transform[] m_slices;
	Vector3[] m_originalPositions;
	
	public MapSlicesJitter()
	{
	}

	void Start()
	{
		List<Transform> childTransforms = new List<Transform>();
		for (int i = 0; i < transform.GetChildCount(); ++i)
		{
			childTransforms.Add(transform.GetChild(i));
		}
		m_slices = childTransforms.ToArray();
		m_originalPositions = new Vector3[m_slices.Length];
		for (int i = 0; i < m_slices.Length; ++i)
		{
			m_originalPositions[i] = m_slices[i].localPosition;
		}
	}
	
	void Update()
	{
		for (int i = 0; i < m_slices.Length; ++i)
		{
			// Adding to the stored original keeps the jitter from drifting.
			m_slices[i].localPosition = m_originalPositions[i] + Random.insideUnitSphere * 0.01f;
		}
	}
}
