/*
 * Camera image effect that passes each rendered frame through a weather material, tinting it
 * through three separate shader floats for red, green and blue. The material comes from the
 * inspector or, if none is set, is loaded from resources on first use and cached. Disabling the
 * component resets the tint to white.
 */
using UnityEngine;

[RequireComponent(typeof(Camera))]
public class CE_WeatherEffect : MonoBehaviour
{
    [SerializeField] private Material _material;
    [SerializeField] private Shader _shader;



    protected virtual void Start()
    {


        // Turns the component off where image effects are unsupported, so OnRenderImage is no
        // longer invoked.
        if (!SystemInfo.supportsImageEffects)
        {
            enabled = false;
            return;
        }
    }

    protected void SetupMaterial()
    {
    }

    protected Material material
    {
        get
        {
            // The resource load happens only while the field is empty; later accesses reuse the
            // cached material.
            if (_material == null)
            {
                Debug.Log("MATERIAL_EFFECT_WEATHER Materials/ImageEffect/CE_Weather");
                _material  = ResourceManager.Load<Material>("Materials/ImageEffect/CE_Weather");
                SetupMaterial();
            }
            return _material;
        }
    }

    public void SetMultiColor(Color c)
    {
        // Only r, g and b are forwarded; the colour's alpha is ignored.
        SetMultiColorR(c.r);
        SetMultiColorG(c.g);
        SetMultiColorB(c.b);
    }

    public void SetMultiColorR(float f)
    {
        material.SetFloat("_MultiColorR", f);
    }

    public void SetMultiColorG(float f)
    {
        material.SetFloat("_MultiColorG", f);
    }

    public void SetMultiColorB(float f)
    {
        material.SetFloat("_MultiColorB", f);
    }

    private void OnRenderImage(RenderTexture src, RenderTexture dest)
    {
        Graphics.Blit(src, dest, material);
    }

    void OnDisable()
    {

        // Going through the material property here loads the material if it was never used.
        SetMultiColor(Color.white);
    }
}
