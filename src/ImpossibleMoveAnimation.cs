/*
 * Animation step that plays a tile view's impossible-move effect.
 */
using BI.Animation;
using UnityEngine;

public class ImpossibleMoveAnimation : BaseAnimation<TileView>
{
    protected override float Execute(TileView target)
    {
        return target.AnimateImpossibleMove();
    }
}
