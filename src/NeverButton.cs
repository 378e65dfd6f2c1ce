/*
 * Button view type adding nothing to ButtonView; NeverButtonMediator handles its clicks.
 */
using UnityEngine;

public class NeverButton : ButtonView
{
}
