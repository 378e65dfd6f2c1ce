/*
 * Button view type that adds nothing to ButtonView itself.
 */
using UnityEngine;

public class Give5Button : ButtonView
{
}
