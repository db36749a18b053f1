using UnityEngine;

/// <summary>
/// Base behaviour of the screens' interfaces, which take the buttons' messages.
/// </summary>
public class NavigatorInterface : MonoBehaviour {
}
