/*
 * Animates an unloading-area light by scrolling two texture offsets on lightMaterial. The main
 * texture scrolls by speed each frame and wraps from 1 to 0. The _Mask offset drifts randomly and
 * jumps to a random point in (0.01, 0.99) whenever it leaves the 0–1 range. Awake stores the
 * component as a static instance. Start stretches the light along y to the Car instance's cargo
 * count.
 */
using UnityEngine;

public class UnloadCargoAreaControl : MonoBehaviour {

    public GameObject lightObject;
    public Material lightMaterial;
    private Vector2 offsetVector;
    public Vector2 offsetVector2;

    public float speed = 0;


    private static UnloadCargoAreaControl instance = null;
    public static UnloadCargoAreaControl GetInstance()
    {
        return instance;
    }
    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        offsetVector2 = lightMaterial.GetTextureOffset("_Mask");
        offsetVector = lightMaterial.mainTextureOffset;

        if (Car.GetInstance().cargos.Length > 0)
        {
            lightObject.transform.localScale = new Vector3(1f, Car.GetInstance().cargos.Length, 1f);
        }
    }

	// Update is called once per frame
	void Update () {
        offsetVector.x += speed;
        offsetVector2.x += speed * UnityEngine.Random.Range(-1f, 1f);
        if (offsetVector.x >= 1)
            offsetVector.x = 0;

        if (offsetVector2.x >= 1 || offsetVector2.x <= 0)
            offsetVector2.x = UnityEngine.Random.Range(0.01f, 0.99f);

        lightMaterial.mainTextureOffset = offsetVector;
        lightMaterial.SetTextureOffset("_Mask", offsetVector2);
	}
}
