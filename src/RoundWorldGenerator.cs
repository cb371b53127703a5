/*
 * Builds a closed ring from copies of a segment prefab around the world X axis at start-up, and
 * sizes a capsule collider to the ring's radius so it matches the ring's curved surface.
 */
using UnityEngine;

public class RoundWorldGenerator : MonoBehaviour
{
    public GameObject worldSegment;
    public float generationAngle;
    public float segmentLenght;
    public CapsuleCollider capsuleCollider;
    private float _worldRadius;

    // Use this for initialization
    void Start()
    {
        // The ring's perimeter is one segment length per step; for example, a length of 10 at 10
        // degrees gives 36 segments, a perimeter of 360 and a radius of 360 / 2π ≈ 57.3.
        float _worldPerimeter = segmentLenght * (360f / generationAngle);
        _worldRadius = _worldPerimeter / 2 / Mathf.PI;
        capsuleCollider.radius = _worldRadius;
        GenerateFullCircle();
    }
	
    // Update is called once per frame
    void Update()
    {
	
    }

    public void SpawnSingleSegment(int segmentIndex)
    {
        Vector3 pos = new Vector3(0, 0, 0);
        // Segment i sits at i × generationAngle degrees, so index 0 is at (0, r, 0). It is then
        // rotated about X by the same angle so that it faces outward.
        pos.z = Mathf.Sin(Mathf.Deg2Rad * segmentIndex * generationAngle) * _worldRadius;
        pos.y = Mathf.Cos(Mathf.Deg2Rad * segmentIndex * generationAngle) * _worldRadius;
        pos.x = 0;

        GameObject go = Instantiate(worldSegment, pos, Quaternion.identity) as GameObject;
        go.transform.Rotate(segmentIndex * generationAngle, 0, 0);
        go.transform.parent = transform;
    }

    public void GenerateFullCircle()
    {
        // The limit is a float, so an angle that does not divide 360 rounds the count up; for
        // example, 7 degrees gives i < 51.43, which spawns 52 segments.
        for(int i = 0; i < 360/generationAngle; i++)
        {
            SpawnSingleSegment(i);
        }
    }


}
