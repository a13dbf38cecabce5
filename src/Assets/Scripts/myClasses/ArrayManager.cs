using System.Collections.Generic;
using UnityEngine;

namespace myClasses
{
	public static class ArrayManager
	{
		// The children of parent in order (inactive ones only if includeInactive); with searchGrandChildren,
		// each child is followed by its own descendants.
		public static Transform[] GetChildrenTransforms(Transform parent, bool includeInactive, bool searchGrandChildren)
		{
			List<Transform> children = new List<Transform>();
			AddChildren(parent, includeInactive, searchGrandChildren, children);
			return children.ToArray();
		}

		static void AddChildren(Transform parent, bool includeInactive, bool searchGrandChildren, List<Transform> children)
		{
			foreach (Transform child in parent)
			{
				if (!includeInactive && !child.gameObject.activeSelf)
				{
					continue;
				}
				children.Add(child);
				if (searchGrandChildren)
				{
					AddChildren(child, includeInactive, true, children);
				}
			}
		}
	}
}
