using UnityEngine;

namespace MyLibrary
{
	public static class MyMethod
	{
		/// Loads the prefab at Path and instantiates it under Parent with that local scale and position.
		public static GameObject _ObjectInstanceStartRetrun(string Path, Transform Parent, Vector3 Scale, Vector3 Position)
		{
			GameObject Obj = Object.Instantiate(Resources.Load(Path, typeof(GameObject)) as GameObject);
			Obj.transform.SetParent(Parent);
			Obj.transform.localScale	= Scale;
			Obj.transform.localPosition	= Position;
			return Obj;
		}
	}
}
