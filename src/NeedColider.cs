/*
 * Declares a UIWidget subclass with no members of its own, so it behaves exactly like UIWidget.
 */
using UnityEngine;

public class NeedColider : UIWidget {
}
