/*
 * Button view exposing its serialized purchase window's origin and forwarding Close to it.
 */
using UnityEngine;

public class IAPWindowCloseButton : ButtonView
{
	[SerializeField]
	private IAPWindow iapWindow;
	
	public string origin { get { return iapWindow.origin; }}
	
	public void Close()
	{
		iapWindow.Close();
	}
}
