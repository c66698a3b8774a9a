using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The SortingOrder allows you to set renderers for all child objects without
/// having to manually set them on each one.
/// 
/// OrderInLayer is an offset value for renderers on the object and its children. It will not affect
/// renderers on other gameobjects in the hirearchy. If one of the parents is a SortingOrder object, then
/// other renderers will be set relative to that.
/// </summary>
[ExecuteInEditMode]
public class SortingOrder : MonoBehaviour
{
	/// <summary>
	/// Flags if this SortingOrder is nested under another SortingOrder.
	/// </summary>
	public bool Initialized
	{
		get;
		set;
	}

	/// <summary>
	/// Renderer layer order. This sets all renderers of the object and its children without
	/// setting renderers of other objects.
	/// </summary>
	public int OrderInLayer;

	private int lastUsedOrderInLayer;

	/// <summary>
	/// Each SpriteRenderer's authored order is cached the first time it is seen, so offsets are
	/// added to the original value and do not compound. Authored 3 with offset 10 gives 13, and a
	/// later offset of 20 gives 23, not 33.
	/// </summary>
	private readonly Dictionary<SpriteRenderer, int> baseSpriteOrders = new Dictionary<SpriteRenderer, int>();

	void Start() 
	{
		UpdateOrderInLayer();
		
		lastUsedOrderInLayer = OrderInLayer;
	}

	/// <summary>
	/// Initialized is set on nested SortingOrders by an ancestor's pass. Components not yet reached
	/// apply the summed ancestor offset themselves.
	/// </summary>
	void Awake()
	{
		// Un-initialized ing SortingOrder in child objects are the ones we set, so we know we are at the top of the hirearchy
		if (!Initialized)
		{
			int offset = CalculateInitialOrderInLayer();
			UpdateOrderInLayer(transform, offset);
		}
	}

	void Update()
	{
		// The component is marked ExecuteInEditMode, so changes to OrderInLayer are reapplied in
		// the editor too.
		if (OrderInLayer != lastUsedOrderInLayer)
		{
			UpdateOrderInLayer();
			
			lastUsedOrderInLayer = OrderInLayer;
		}
	}

	/// <summary>
	/// Update each renderer with the correct sorting order.
	/// It adds orderInLayer to the highest parent sorting order.
	/// </summary>
	/// <param name="parent">Parent gameobject.</param>
	/// /// <param name="orderInLayer">OrderInLayer settings of the parent SortingOrders.</param>
	private void UpdateOrderInLayer(Transform parent = null, int orderInLayer = 0)
	{
		if (parent == null)
		{
			// If we are nested inside another sorting order, then we will let that handle it.
			if (IsChildOfOtherSortingOrder())
			{
				Renderer renderer = GetComponent<Renderer>();
				if (renderer != null)
				{
					// A nested component sets only its own renderer. Ancestor offsets 10 and 5
					// with an own offset of 2 give 17.
					renderer.sortingOrder = CalculateInitialOrderInLayer() + OrderInLayer;
				}

				return;
			}

			// Start off at the top of the hierarchy
			parent = transform;
		}

		// Objects with neither a SortingOrder nor a Renderer add 0 for their children.
		var newOrderInLayer = 0;
		var sortingOrderComponent = parent.GetComponent<SortingOrder>();

		if (sortingOrderComponent != null)
		{
			// Nested sorting orders are relative to their parent layers.
			newOrderInLayer = sortingOrderComponent.OrderInLayer;
			sortingOrderComponent.Initialized = true;
		}

		if (parent.GetComponent<Renderer>() != null)
		{
			// When the offset is 0, the sprite's cached authored order becomes the base for this
			// object and all its children. Parent 10 plus authored 3 gives 13 here and a base of
			// 13 below.
			if (newOrderInLayer == 0)
			{
				SpriteRenderer sr = parent.GetComponent<SpriteRenderer>();
				// When the sprite is cached, TryGetValue writes the cached order into
				// newOrderInLayer.
				if (sr != null && !baseSpriteOrders.TryGetValue(sr, out newOrderInLayer))
				{
					newOrderInLayer = sr.sortingOrder;
					baseSpriteOrders[sr] = newOrderInLayer;
				}
			}

			parent.GetComponent<Renderer>().sortingOrder = orderInLayer + newOrderInLayer;
		}

		foreach (Transform child in parent)
		{
			// Recursive
			UpdateOrderInLayer(child, orderInLayer + newOrderInLayer);
		}
	}

	/// <summary>
	/// Is this sorting order a child of another sorting order?
	/// </summary>
	private bool IsChildOfOtherSortingOrder()
	{
		Transform parent = transform.parent;

		while (parent != null)
		{
			if (parent.GetComponent<SortingOrder>() != null)
			{
				return true;
			}

			parent = parent.parent;
		}

		return false;
	}

	/// <summary>
	/// Calculates the initial order in layer on the top parent sorting order for children sorting orders
	/// </summary>
	/// <returns>The initial order in layer.</returns>
	private int CalculateInitialOrderInLayer()
	{
		// The offsets of all ancestor SortingOrders are summed, not just the nearest one.
		int initalOffset = 0;
		Transform parent = transform.parent;

		while (parent != null)
		{
			SortingOrder so = parent.GetComponent<SortingOrder>();
			if (so != null)
			{
				initalOffset += so.OrderInLayer;
			}

			parent = parent.parent;
		}

		return initalOffset;
	}
}
