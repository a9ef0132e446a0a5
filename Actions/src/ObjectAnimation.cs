using UnityEngine;

/// <summary>
/// Spins the object about each axis and scrolls its main texture offset every frame.
/// </summary>
public class ObjectAnimation : MonoBehaviour
{
    public float rotationSpeedX = 0f;
    public float rotationSpeedY = 0f;
    public float rotationSpeedZ = 0f;
    public float uvOffsetU = 0f;
    public float uvOffsetV = 0f;
    public float uvSpeedU = 0f;
    public float uvSpeedV = 0f;

    private Transform myTransform;
    private Material myMaterial;
    private Vector3 myAngles;

    void Start()
    {
        myTransform = transform;
        myAngles = myTransform.rotation.eulerAngles;
        // The shared material is edited, so every renderer using it scrolls together and the
        // offset persists on the asset.
        myMaterial = GetComponent<Renderer>().sharedMaterial;
    }

    void Update()
    {
        float speedX = 0.0f;
        float speedY = 0.0f;
        float speedZ = 0.0f;
        // Only positive speeds rotate; zero or negative speeds leave that axis still.
        if(rotationSpeedX > 0)
        {
            speedX = rotationSpeedX * Time.deltaTime;
        }
        if(rotationSpeedY > 0)
        {
            speedY = rotationSpeedY * Time.deltaTime;
        }
        if(rotationSpeedZ > 0)
        {
            speedZ = rotationSpeedZ * Time.deltaTime;
        }

        // Rebuilding from Euler angles each frame keeps the three axes independent of the order of
        // increments. The angles are kept here, as reading them back from the rotation folds X
        // back below ninety degrees.
        myTransform.rotation = Quaternion.Euler(myAngles.x += speedX,
                                                myAngles.y += speedY,
                                                myAngles.z += speedZ);


        uvOffsetU += uvSpeedU * Time.deltaTime;
        // Wraps into [0,1): at 0.98 plus 0.05 the offset becomes 0.03. Negative speeds are not
        // wrapped and keep falling.
        if(uvOffsetU >= 1.0f)
        {
            uvOffsetU -= 1.0f;
        }

        uvOffsetV += uvSpeedV * Time.deltaTime;
        if(uvOffsetV >= 1.0f)
        {
            uvOffsetV -= 1.0f;
        }

        myMaterial.SetTextureOffset("_MainTex", new Vector2(uvOffsetU, uvOffsetV));
    }
}
