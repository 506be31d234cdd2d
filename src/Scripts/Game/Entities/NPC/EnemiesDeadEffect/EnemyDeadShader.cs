/*
 * Darkens an object's material after death: beginDeadShader resets the renderer color to the one
 * cached in Awake, then a per-frame coroutine eases the color toward a fixed dark gray and stops
 * once it is close enough.
 */
using System.Collections;
using UnityEngine;

public class EnemyDeadShader : MonoBehaviour
{
    private const float _shadeSpeed = 2.0f;

    private Renderer _renderer;
    private Color _originalColor;
    Color _endColor = new Color(0.3f, 0.3f, 0.3f); 

    void Awake()
    {
        _renderer = GetComponent<Renderer>();
        _originalColor = _renderer.material.color;
    }

    public void beginDeadShader()
    {
        // Restoring the cached color first means every fade starts from the same color, whatever
        // an earlier fade left behind.
        _renderer.material.color = _originalColor;
        StartCoroutine("deadShaderCoroutine");
    }

    private IEnumerator deadShaderCoroutine()
    {
        Color actualColor = _originalColor;
        Vector3 actualColorVector = new Vector3(actualColor.r, actualColor.g, actualColor.b);
        Vector3 endColorVector = new Vector3(_endColor.r, _endColor.g, _endColor.b);

        WaitForEndOfFrame waitForEndOfFrame = new WaitForEndOfFrame();

        while (Vector3.Distance(actualColorVector, endColorVector) > 0.1f)
        {
            // Each frame covers the fraction 2 × deltaTime of the remaining gap, so the fade slows
            // as it nears gray. At 60 fps that is about 3.3% per frame, and starting from white
            // (distance about 1.21) the loop ends after roughly 74 frames, about 1.2 seconds.
            _renderer.material.color = Color.Lerp(actualColor, _endColor, _shadeSpeed * Time.deltaTime);

            actualColor = _renderer.material.color;
            actualColorVector.x = actualColor.r;
            actualColorVector.y = actualColor.g;
            actualColorVector.z = actualColor.b;

            yield return waitForEndOfFrame;
        }
    }
}
