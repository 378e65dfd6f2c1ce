using DG.Tweening;
using strange.extensions.mediation.impl;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// One tile on screen. The wires child turns with the model's rotation; the root shakes on an
/// impossible move. Each animation returns its length in seconds.
/// </summary>
public class TileView : View
{
    [SerializeField]
    private SpriteRenderer wires;
    [SerializeField]
    private SpriteRenderer icon;
    [SerializeField]
    private SpriteRenderer glow;
    [SerializeField]
    private SpriteRenderer hint;

    public UnityAction Rotated;
    public UnityAction Lit;

    private ConnectionSpriteContainer sprites;
    private Color colorOff;
    private Color colorOn;
    private int steps;
    private int rotation;
    private float angle;
    private float baseAngle;

    public int id { get; private set; }
    public TileType tileType { get; private set; }
    public bool hasEnergy { get; private set; }

    /// <summary>
    /// baseStep is how many steps clockwise the sprite is drawn ahead of the tile's unrotated
    /// connections; steps is 4 on square grids and 6 on hex grids.
    /// </summary>
    public void Initialize(int id, TileType tileType, ConnectionSpriteContainer sprites, int steps, int baseStep, Sprite iconSprite, Sprite glowSprite, Color colorOff, Color colorOn, bool tutorial)
    {
        this.id = id;
        this.tileType = tileType;
        this.sprites = sprites;
        this.steps = steps;
        this.colorOff = colorOff;
        this.colorOn = colorOn;
        baseAngle = baseStep * 360f / steps;

        icon.sprite = iconSprite;
        icon.enabled = iconSprite != null;
        glow.sprite = glowSprite;
        hint.enabled = tutorial;
    }

    public float Spawn()
    {
        transform.localScale = Vector3.zero;
        transform.DOScale(1f, AnimationConstants.TRANSITION_DURATION).SetEase(Ease.OutBack);

        return AnimationConstants.TRANSITION_DURATION;
    }

    /// <summary>
    /// Turns clockwise to the given rotation, or snaps there when instant.
    /// </summary>
    public float Rotate(int rotation, bool instant)
    {
        Transform rotor = wires.transform;
        rotor.DOKill(true);

        if (instant)
        {
            this.rotation = rotation;
            angle = baseAngle - rotation * 360f / steps;
            rotor.localEulerAngles = new Vector3(0, 0, angle);
            return 0;
        }

        if (angle <= -360f)
        {
            angle += 360f;
            rotor.localEulerAngles = new Vector3(0, 0, angle);
        }

        angle -= ((rotation - this.rotation) % steps + steps) % steps * 360f / steps;
        this.rotation = rotation;
        rotor.DOLocalRotate(new Vector3(0, 0, angle), AnimationConstants.TILE_ROTATE_DURATION);

        if (Rotated != null)
        {
            Rotated();
        }

        return AnimationConstants.TILE_ROTATE_DURATION;
    }

    public float AnimateEnergyChange(bool hasEnergy, bool instant)
    {
        bool lit = hasEnergy && !this.hasEnergy;
        this.hasEnergy = hasEnergy;

        if (sprites != null)
        {
            wires.sprite = hasEnergy ? sprites.sprite_on : sprites.sprite_off;
        }

        Color color = hasEnergy ? colorOn : colorOff;
        wires.color = color;
        icon.color = color;

        // Only a lit bulb glows.
        float glowAlpha = hasEnergy && tileType == TileType.Destination ? 1f : 0f;
        glow.DOKill();

        if (instant)
        {
            color.a = glowAlpha;
            glow.color = color;
            return 0;
        }

        color = colorOn;
        color.a = glow.color.a;
        glow.color = color;
        glow.DOFade(glowAlpha, AnimationConstants.TILE_ENERGIZE_DURATION).SetDelay(AnimationConstants.TILE_ENERGIZE_DELAY);

        if (lit && Lit != null)
        {
            Lit();
        }

        return AnimationConstants.TILE_ENERGIZE_DELAY + AnimationConstants.TILE_ENERGIZE_DURATION;
    }

    /// <summary>
    /// A short shake of the whole tile, which stays where it is.
    /// </summary>
    public float AnimateImpossibleMove()
    {
        transform.DOKill(true);
        transform.localEulerAngles = Vector3.zero;
        transform.DOLocalRotate(new Vector3(0, 0, 12f), AnimationConstants.IMPOSSIBLE_MOVE_DURATION / 4).SetLoops(4, LoopType.Yoyo);

        return AnimationConstants.IMPOSSIBLE_MOVE_DURATION;
    }
}
