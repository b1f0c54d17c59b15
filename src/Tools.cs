using UnityEngine;
using System.Reflection;

public static class Tools {

	/// <summary>
	/// Adds a T to g and copies into it the settings that T itself declares on source: the public
	/// properties that can be read and written (indexers left out) and the public fields that are
	/// not readonly. Inherited members are not copied.
	/// </summary>
	public static T AddComponent<T>(GameObject g, T source) where T : Component {
		T component = g.AddComponent<T>();
		BindingFlags flags = BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly;

		foreach(PropertyInfo property in typeof(T).GetProperties(flags)){
			if(property.CanRead && property.CanWrite && property.GetIndexParameters().Length == 0){
				property.SetValue(component, property.GetValue(source, null), null);
			}
		}

		foreach(FieldInfo field in typeof(T).GetFields(flags)){
			if(!field.IsInitOnly){
				field.SetValue(component, field.GetValue(source));
			}
		}

		return component;
	}

	/// <summary>
	/// Scrolls the main texture along the axis; the offset wraps into [0,1), so 0.9 plus 0.2
	/// gives 0.1.
	/// </summary>
	public static void UVAnimator(Material mat, float speed, Axis axis){
		Vector2 offset = mat.mainTextureOffset;

		if(axis == Axis.X){
			offset.x = Mathf.Repeat(offset.x + speed * Time.deltaTime, 1.0f);
		}else{
			offset.y = Mathf.Repeat(offset.y + speed * Time.deltaTime, 1.0f);
		}

		mat.mainTextureOffset = offset;
	}
}
