/*
 * Defines the tutorial kinds and returns their names as strings in declaration order.
 */
using UnityEngine;
/// <summary>
/// Enum for tutorial types
/// </summary>
public static class TutorialTypes{
	public enum TutorialType{Click,Drag,Mix,Text,lenght_sentinel};
	public static string[] GetEnum(){
		// The last member only marks the count of four, so it is left out of the array.
		string[] arr = new string[(int)TutorialType.lenght_sentinel];
		for (int i = 0; i < (int)TutorialType.lenght_sentinel; i++) {
			arr[i] = ( (TutorialType)i).ToString ();
		}
		return arr;
	}
}
