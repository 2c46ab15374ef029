// Stand-in for the Unity engine's Camera (not Unity's code): an orthographic camera at its object's position;
// ScreenToWorldPoint maps the screen's centre to it and orthographicSize world units to half the screen height.
namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float unit = 2f * orthographicSize / Screen.height;
            Vector3 centre = transform.position;
            return new Vector3(centre.x + (position.x - Screen.width * 0.5f) * unit,
                               centre.y + (position.y - Screen.height * 0.5f) * unit,
                               centre.z + position.z);
        }
    }
}
