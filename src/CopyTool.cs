using System.Collections;
using System.Reflection;

public static class CopyTool {
	
	/// <summary>
	/// Copies src's fields into dest. Nested objects, lists and arrays are copied, not shared; engine
	/// objects stay shared.
	/// </summary>
	public static void DeepCopy(object dest, object src){
		foreach(FieldInfo f in src.GetType().GetFields(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance)){
			f.SetValue(dest, Copy(f.GetValue(src)));
		}
	}
	
	private static object Copy(object value){
		if(value == null || value is string || value.GetType().IsValueType || value is UnityEngine.Object){
			return value;
		}
		if(value is System.Array){
			System.Array array = (System.Array)((System.Array)value).Clone();
			for(int i=0;i<array.Length;i++){
				array.SetValue(Copy(array.GetValue(i)), i);
			}
			return array;
		}
		object ret = System.Activator.CreateInstance(value.GetType());
		if(value is IList){
			foreach(object o in (IList)value) ((IList)ret).Add(Copy(o));
		}
		else{
			DeepCopy(ret, value);
		}
		return ret;
	}
}
