/*
 * Button view that also carries one remote cross-promotion data record.
 */
using VELREVEL.Backend;
using UnityEngine;

public class CrossPromoBtnView : ButtonView
{
    public RemoteSingleCrossPromoData data;
}
