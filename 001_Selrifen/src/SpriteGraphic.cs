/*
 * Defines a sprite record and a texture-plus-sprite-list asset, and a maskable UI graphic that
 * draws with that asset's texture. The mainTexture getter falls back to the white texture when the
 * asset or its texture is missing. Cull records the latest clip result in isShow, and setMesh
 * reads that flag. As a result, only the mesh pushed after a visible cull is applied. isShow
 * starts true, so setMesh applies a mesh even before any cull has run.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class SpriteInfor
{
    public int ID;
    public string name;
    public Rect rect;
    public Vector2 pivot;
    public Sprite sprite;
}
public class SpriteAsset : ScriptableObject
{
    public Texture texSource;
    public List<SpriteInfor> listSpriteInfor;
}
public class SpriteGraphic : MaskableGraphic
{
    CanvasRenderer m_spriteCanvasRenderer;
    public SpriteAsset m_spriteAsset;
    Rect m_rect;
    bool isShow = true;
    public override Texture mainTexture
    {
        get
        {
            if (m_spriteAsset == null) return s_WhiteTexture;
            if (m_spriteAsset.texSource == null) return s_WhiteTexture;
            return m_spriteAsset.texSource;
        }
    }
    protected override void OnEnable()
    {
        base.OnEnable();
        if (m_spriteCanvasRenderer == null)
        {
            // The lookup runs only once. GetComponentInChildren also checks this object itself.
            m_spriteCanvasRenderer = GetComponentInChildren<CanvasRenderer>();
        }
    }
    protected override void OnRectTransformDimensionsChange()
    { 
        
    }
    public void UpdateMaterial()
    {
        base.UpdateMaterial();
    }
    public virtual float flexibleHeight { get { return -1; } }
    public virtual int layoutPriority { get { return 0; } }
    public override void Cull(Rect clipRect, bool validRect)
    {
        m_rect = clipRect;
        // validRect is false when the graphic lies outside the clip rect.
        isShow = validRect;
        base.Cull(clipRect, validRect);
    }
    public void setMesh(Mesh mesh)
    {
        // No mesh is set while culled; only rect clipping is turned off.
        if (isShow == true)
        {
            
            canvasRenderer.SetMesh(mesh);
        }
        else
        {
            canvasRenderer.DisableRectClipping();
        }
    }
}
