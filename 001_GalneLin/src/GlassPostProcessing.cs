/*
 * Camera image effect that first downsamples the source and, if UseBlur is set, blurs the result
 * into a bloom texture. It then composites the full source through one material pass using droplet
 * and glass normal textures. The droplet bump strength cycles over time: it ramps up, fades after
 * a time threshold, and once faded the random offsets and time curve are rerolled, scaled by the
 * pan delta set through PanPostProcess. The material is created lazily, and the component disables
 * itself if no material was created here or the quality level is below 2.
 */
using System;
using UnityEngine;


public class GlassPostProcessing : MonoBehaviour
{
    public Boolean UseBlur = false;

    public Shader fastDOFShader = null;

    [HideInInspector]
    public Material fastDOFMat = null;

    [Range(0.1f, 1.0f)]
    public float BlurSize = 0.623f;

    public Texture2D WaterDropletNormal;
    public Vector2 WaterDropletNormal1Tiling = Vector2.one;
    public Vector2 WaterDropletNormal2Tiling = Vector2.one;


    public Texture2D GlassDistortBase;
    public Vector2 GlassDistortBaseTiling = Vector2.one;

    public Texture2D WaterMaskTexture= null;

    public float BumpAmtDroplet = 0.1f;

    public float BumpAmtBase = 0.25f;

    public Texture2D  League2NormalMap;
    public  int DownscaleFactor = 5;

    public AnimationCurve[] TimeCurves;
    public float fPanMultiplier = 2.4f;

    /// <summary>
    /// Shader pass indices passed to Graphics.Blit; they must match the pass order of
    /// fastDOFShader.
    /// </summary>
    private const int m_iPostPass_Downsample    = 0;
    private const int m_iPostPass_HorzBlur      = 1;
    private const int m_iPostPass_VertBlur      = 2;
    private const int m_iPostPass_GlassDistort  = 3;

    /// <summary>
    /// Ranges for the random offsets rolled at each cycle reset, before pan scaling.
    /// </summary>
    private const float m_fMinOffset0Val = -20;
    private const float m_fMaxOffset0Val = -5;
    private const float m_fMinOffset1Val = -36f;
    private const float m_fMaxOffset1Val = -25f;
    
    private float Offset0 = -5;
    private float Offset1 = -30;
    /// <summary>
    /// These thresholds apply to currTime: above 1.5 the droplet bump fades, and above 2, once the
    /// bump is fully faded, a new cycle starts.
    /// </summary>
    private const float m_fTimeLimitToReset = 2f;
    private const float m_fTimeLimitToStartDec = 1.5f;
    private const float m_fBumpIncrMultiplier = .25f;

    
    private Vector4 tempVector = Vector4.zero;
    /// <summary>
    /// currTime advances at a curve-shaped rate and drives the cycle; bumpMultiplier stays within 0
    /// to 1 and scales the droplet bump amount.
    /// </summary>
    private float currTime;
    private float bumpMultiplier;
    private int iScreenWidth   = 128;
    private int iScreenHeight  = 128;
    private int iSelectedCurveIdx = 0;
    private float fDeltaMove;
    /// <summary>
    /// bumpMultiplier1 copies bumpMultiplier while rising, but while fading it is decremented
    /// without a floor.
    /// </summary>
    float bumpMultiplier1 = 1f;
    float currTime1 = -1;
    
    private Boolean m_bMatCreated = false;

    /// <summary>
    /// Builds a new material only when the shader exists and the material is missing or uses
    /// another shader. The ref parameters write the result back into the fields, and DontSave keeps
    /// the runtime material out of the scene.
    /// </summary>
    private void CheckShaderAndCreateMaterial(ref Shader a_iDOFShader, ref Material a_iDOFMat)
    {
        if (a_iDOFShader != null)
        {
            if ((a_iDOFMat == null) || (a_iDOFMat.shader != a_iDOFShader))
            {
                a_iDOFMat = new Material(a_iDOFShader);

                if (a_iDOFMat != null)
                {
                    a_iDOFMat.hideFlags = HideFlags.DontSave;
                    m_bMatCreated = true;
                }
            }
        }
    }

    /// <summary>
    /// Creation is tried only while no material exists, and the global WITH_EYE_ADAPTATION keyword
    /// is turned off on that attempt. The result is the creation flag, so a fastDOFMat assigned
    /// elsewhere without creation here returns false.
    /// </summary>
    private bool CheckResources()
    {
        
            if (!m_bMatCreated && fastDOFMat == null)
            {
                 CheckShaderAndCreateMaterial(ref fastDOFShader, ref fastDOFMat);
                    
                 Shader.DisableKeyword("WITH_EYE_ADAPTATION");
                
            }
   
        return m_bMatCreated;
    }

    void Awake()
    {
        ResolutionManager.SetLowResolution();
        Shader.SetGlobalFloat("_SceneSaturation", 1);
        Application.targetFrameRate = 60;
    }

    /// <summary>
    /// Stores the pan delta, which scales the next rolled offsets and sets _DistortOffset every
    /// frame.
    /// </summary>
    public void PanPostProcess(float a_fDelta)
    {
        fDeltaMove = a_fDelta;
    }

    void OnRenderImage(RenderTexture a_Src, RenderTexture a_Dest)
    {
        
        // Setting enabled to false stops further OnRenderImage calls, so the effect stays off
        // until something enables it again.
        if (!CheckResources() || QualityLevel.m_iQualityLevel < 2)
        {
            enabled = false;
            return;
        }
        
        //Set the Screen Width and Height
            if(true)
            {
                // Downsampled size; for example, 1920x1080 with factor 5 gives 384x216.
                iScreenWidth    = Screen.width / DownscaleFactor;
                iScreenHeight   = Screen.height / DownscaleFactor;
            }

        fastDOFMat.SetVector("_Parameter", tempVector);

        RenderTexture ftDest = RenderTexture.GetTemporary(iScreenWidth, iScreenHeight);
       
        fastDOFMat.SetTexture("_MainTex", a_Src);
        Graphics.Blit(a_Src, ftDest, fastDOFMat, m_iPostPass_Downsample);
        
        // When UseBlur is false, bloomTex is still bound as _Bloom without being drawn into.
        RenderTexture bloomTex = RenderTexture.GetTemporary(iScreenWidth, iScreenHeight);
        
        if (UseBlur)
        {
            //After Downsample we have downsampled image in the ftDest array. 
            fastDOFMat.SetFloat("_BlurSize", BlurSize);
            fastDOFMat.SetTexture("_MainTex", ftDest);
            // Vertical blur goes into an intermediate texture, then horizontal blur into bloomTex,
            // and the intermediate is released right after.
            RenderTexture rtPingPongBloom = RenderTexture.GetTemporary(iScreenWidth, iScreenHeight);
            Graphics.Blit(ftDest, rtPingPongBloom, fastDOFMat, m_iPostPass_VertBlur);
            
            fastDOFMat.SetVector("_Parameter", tempVector); 
            fastDOFMat.SetTexture("_MainTex", rtPingPongBloom);
            Graphics.Blit(rtPingPongBloom, bloomTex, fastDOFMat, m_iPostPass_HorzBlur);
            RenderTexture.ReleaseTemporary(rtPingPongBloom);
        }

        fastDOFMat.SetTexture("_Bloom", bloomTex);
        
        //Apply Post Processing on the Main Render Texture;
        fastDOFMat.SetTexture("_WaterDropletNormal1", WaterDropletNormal);
        fastDOFMat.SetTexture("_GlassDistortBase", GlassDistortBase);
        fastDOFMat.SetTexture("_WaterMaskTexture", WaterMaskTexture);

        currTime1 = Mathf.Max(0, currTime1);
        // While currTime is at most 1.5, the bump rises by 0.25 per second up to 1; afterwards it
        // falls at the same rate to 0. For example, going from 0 to 1 takes 4 seconds.
        if(currTime > m_fTimeLimitToStartDec)
        {
            // A reset needs both currTime above 2 and a bump already at 0. The new offsets are
            // scaled by (1 + delta × 2.4); for example, delta 0.5 gives a factor of 2.2. The curve
            // index is picked in [0, Length).
            if (currTime > m_fTimeLimitToReset && bumpMultiplier <= 0)
            {
                currTime = 0;
                Offset0 = UnityEngine.Random.Range(m_fMinOffset0Val, m_fMaxOffset0Val) * (1 + fDeltaMove * fPanMultiplier);
                Offset1 = UnityEngine.Random.Range(m_fMinOffset1Val, m_fMaxOffset1Val) * (1 + fDeltaMove * fPanMultiplier);
                iSelectedCurveIdx = UnityEngine.Random.Range(0, TimeCurves.Length);
            }

            bumpMultiplier1 -= Time.deltaTime * m_fBumpIncrMultiplier;
            bumpMultiplier -= Time.deltaTime * m_fBumpIncrMultiplier;
            bumpMultiplier = Mathf.Max(0, bumpMultiplier);
            fastDOFMat.SetFloat("_BumpAmtBase", BumpAmtBase);
            fastDOFMat.SetFloat("_BumpAmtDroplet", BumpAmtDroplet * bumpMultiplier);
        }
        else
        {
            bumpMultiplier += Time.deltaTime * m_fBumpIncrMultiplier;
            bumpMultiplier = Mathf.Min(bumpMultiplier, 1);
            bumpMultiplier1 = bumpMultiplier;
            fastDOFMat.SetFloat("_BumpAmtBase", BumpAmtBase);
            fastDOFMat.SetFloat("_BumpAmtDroplet", BumpAmtDroplet * bumpMultiplier);
        }

        EvaluateTimeBasedOnCurve(iSelectedCurveIdx);
        fastDOFMat.SetFloat("_Offset0", Offset0);
        fastDOFMat.SetFloat("_Offset1", Offset1);
        fastDOFMat.SetFloat("_BumpMultiplierBase", bumpMultiplier1);
        fastDOFMat.SetFloat("_DistortOffset", fDeltaMove * fPanMultiplier);
        fastDOFMat.SetFloat("_ScreenResolX", Screen.width);
        fastDOFMat.SetVector("_DropletNormal1_Tiling", WaterDropletNormal1Tiling);
        fastDOFMat.SetVector("_DropletNormal2_Tiling", WaterDropletNormal2Tiling);
        fastDOFMat.SetVector("_GlassDistortBase_Tiling", GlassDistortBaseTiling);
        fastDOFMat.SetTexture("_League2NormalMap", League2NormalMap);
        // The final pass reads the full-resolution source directly; the blurred downsample reaches
        // it only as _Bloom.
        Graphics.Blit(a_Src, a_Dest, fastDOFMat, m_iPostPass_GlassDistort);


        // Both temporaries are released each frame, after the final blit that samples them.
        RenderTexture.ReleaseTemporary(bloomTex);
       
        RenderTexture.ReleaseTemporary(ftDest);
        
    }

    /// <summary>
    /// Advances currTime by deltaTime × curve value × 0.15 and publishes it as _ActualTime. For
    /// example, a curve value of 2 at 60 fps adds about 0.005 per frame. If the index is out of
    /// range, as with no curves, time stops and the cycle stays in its rising phase.
    /// </summary>
    private void EvaluateTimeBasedOnCurve(int a_idxCurve)
    {
        if (a_idxCurve < TimeCurves.Length)
        {
            
            float fMult = TimeCurves[a_idxCurve].Evaluate(currTime);
            currTime += Time.deltaTime * fMult * .15f;
            fastDOFMat.SetFloat("_ActualTime", currTime);
        }
    }
}
