using UnityEngine;

/// <summary>
/// Sits on the camera that films the 3D zombie for the result screen and renders it into
/// textures the UI shows. Nothing is drawn in this build, so the textures stay blank.
/// </summary>
public class TextureCreate : MonoBehaviour
{
    [SerializeField]
    private int m_textureCount = 1;

    [SerializeField]
    private int m_textureWidth = 512;

    [SerializeField]
    private int m_textureHeight = 512;

    private Camera m_renderCamera;

    private RenderTexture[] m_zombieTexture;

    public RenderTexture[] ZombieTexture
    {
        get { return m_zombieTexture; }
    }

    public float setCameraFov
    {
        set { m_renderCamera.fieldOfView = value; }
    }

    public Vector3 SetCameraPos
    {
        set { m_renderCamera.transform.localPosition = value; }
    }

    void Awake()
    {
        m_renderCamera = GetComponent<Camera>();

        m_zombieTexture = new RenderTexture[m_textureCount];
        for (int i = 0; i < m_textureCount; i++)
        {
            m_zombieTexture[i] = new RenderTexture(m_textureWidth, m_textureHeight, 24);
        }
    }

    void OnDestroy()
    {
        m_zombieTexture = null;
    }

    /// <summary>
    /// Renders the camera's view into a_texture.
    /// </summary>
    public void GetZombieTexture(RenderTexture a_texture)
    {
        m_renderCamera.targetTexture = a_texture;
        m_renderCamera.Render();
    }
}
