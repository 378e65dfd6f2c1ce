/*
 * Cross-promo component specialised to a single remote cross-promotion data record.
 */
using VELREVEL.Backend;
using UnityEngine;

public class LoopEnergyCrossPromo : CrossPromo<RemoteSingleCrossPromoData>
{
}
