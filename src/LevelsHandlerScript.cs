using UnityEngine;

/// <summary>
/// Checkpoints in driving order; only the first is active in the scene, and each one passed
/// activates the next.
/// </summary>
public class LevelsHandlerScript : MonoBehaviour
{
    /// <summary>
    /// Checkpoints passed. It is static, so it outlives a reload; Awake starts each race at 0.
    /// </summary>
    public static int point;
    public GameObject[] Points;

    void Awake()
    {
        point = 0;
    }

    public void EnableNextPoint()
    {
        if (point < Points.Length)
        {
            Points[point].SetActive(true);
        }
    }
}
