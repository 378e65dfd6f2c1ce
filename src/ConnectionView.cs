/*
 * Exposes a serialized sprite renderer and a Point2D connection as read-only properties.
 */
using strange.extensions.mediation.impl;
using UnityEngine;

public class ConnectionView : View
{
	[SerializeField]
	private SpriteRenderer mSpriteRenderer;

	public SpriteRenderer spriteRenderer
	{
		get
		{
			return mSpriteRenderer;
		}
	}

	[SerializeField]
	private Point2D mConnection;

	public Point2D connection
	{
		get
		{
			return mConnection;
		}
	}
}
