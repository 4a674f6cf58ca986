/*
 * Copies order into the attached renderer's sorting order on Awake, in edit mode as well as at
 * runtime.
 */
using System.Runtime.CompilerServices;
using UnityEngine;

[ExecuteInEditMode]
public class RendererOrder : MonoBehaviour
{
	public int order;

	public RendererOrder()
	{
	}

	private void Awake()
	{
		renderer.sortingOrder = order;
	}
}
