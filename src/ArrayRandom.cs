using UnityEngine;

/// <summary>
/// An element with a weight.
/// </summary>
[System.Serializable]
public class ArrayRandom<T> {
	
	public T element;
	public float weight;
	
	/// <summary>
	/// Picks an element in proportion to the weights. Example: weights 3 and 1 pick the first 3 times
	/// in 4.
	/// </summary>
	public static T GetElement(ArrayRandom<T>[] array){
		float total = 0;
		foreach(ArrayRandom<T> a in array) total += a.weight;
		
		float r = Random.value * total;
		foreach(ArrayRandom<T> a in array){
			r -= a.weight;
			if(r < 0) return a.element;
		}
		return array[array.Length-1].element;
	}
}
