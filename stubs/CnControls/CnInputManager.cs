// Stand-in for the CN Controls input package (CnControls): virtual axes registered by on-screen controls.
using System.Collections.Generic;
using UnityEngine;

namespace CnControls
{
	public class VirtualAxis
	{
		public string Name { get; private set; }
		public float Value { get; set; }

		public VirtualAxis(string name) { Name = name; }
	}

	public static class CnInputManager
	{
		static readonly List<VirtualAxis> axes = new List<VirtualAxis>();

		public static void RegisterVirtualAxis(VirtualAxis axis) { axes.Add(axis); }

		public static void UnregisterVirtualAxis(VirtualAxis axis) { axes.Remove(axis); }

		/// <summary>The last registered virtual axis of that name, else the real input axis.</summary>
		public static float GetAxis(string name)
		{
			VirtualAxis axis = axes.FindLast(a => a.Name == name);
			return axis != null ? axis.Value : Input.GetAxis(name);
		}
	}
}
