/*
 * Button view type adding nothing to ButtonView; NotNowButtonMediator handles its clicks.
 */
using UnityEngine;

public class NotNowButton : ButtonView
{
}
