using System.Collections.Generic;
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
    private bool special;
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
    /// Set by the mediator when the tile registers, before Initialize.
    /// </summary>
    public void SetTheme(bool special, Color colorOff, Color colorOn)
    {
        this.special = special;
        this.colorOff = colorOff;
        this.colorOn = colorOn;
    }

    /// <summary>
    /// code is the sprite code of the unrotated connections. The container may hold one sprite
    /// per shape: the code is turned clockwise until a sprite matches, and the wires are turned
    /// back by as many steps.
    /// </summary>
    public void Initialize(int id, TileType tileType, ConnectionsContainer container, string code, bool tutorial)
    {
        this.id = id;
        this.tileType = tileType;
        steps = code.Length;

        List<ConnectionSpriteContainer> list = special ? container.specialSprites : container.sprites;
        for (int i = 0; i < steps && sprites == null; i++)
        {
            sprites = list.Find(s => s.code == code);
            baseAngle = i * 360f / steps;
            code = GameplayViewUtils.RotateSpriteCode(code);
        }

        icon.sprite = tileType == TileType.Source ? container.sourceSprite : tileType == TileType.Destination ? container.destinationSprite : tileType == TileType.Teleport ? container.teleportSprite : null;
        icon.enabled = tileType != TileType.Standard;
        glow.sprite = container.glowSprite;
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
