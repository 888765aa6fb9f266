using UnityEngine;
using DG.Tweening;

public class Belt : Mechanism
{
    public Material nomalMaterial;
    public Material accelerateMaterial;
    public float offsetDir = 1.2f;

    protected Renderer beltRenderer;
    private void Awake()
    {
        beltRenderer = GetComponent<Renderer>();
        // Each belt scrolls its own copies, set as shared so that no switch clones them again.
        nomalMaterial = new Material(nomalMaterial);
        accelerateMaterial = new Material(accelerateMaterial);
        beltRenderer.sharedMaterial = nomalMaterial;
    }

    public override void Drive()
    {
        // Scrolls the texture by velocity times offsetDir per second. With -0.5 and 1.2 the offset
        // moves by -0.6 per second.
        beltRenderer.sharedMaterial.mainTextureOffset += new Vector2(velocity * offsetDir * Time.deltaTime, 0);
    }

    public override void changeState(int state)
    {
        // State 1 shows the accelerate material, and any other value restores the normal one; the
        // scroll offset carries over.
        Vector2 offset = beltRenderer.sharedMaterial.mainTextureOffset;
        if (state == 1)
        {
            beltRenderer.sharedMaterial = accelerateMaterial;
        }
        else
        {
            beltRenderer.sharedMaterial = nomalMaterial;
        }
        beltRenderer.sharedMaterial.mainTextureOffset = offset;
    }

}
