// A plain stand-in for Unity's video, navigation and UI modules, not Unity: only what the game's scripts and the example call.
namespace UnityEngine.Video
{
    public class VideoClip : Object
    {
        public double length;
    }

    public class VideoPlayer : Behaviour
    {
        double time;
        public VideoClip clip;
        public bool isPlaying;

        public void Play() => (time, isPlaying) = (0, true);

        // In real time, whatever the time scale.
        internal override void Tick(float dt) => isPlaying = isPlaying && (time += dt) < clip.length;
    }
}

namespace UnityEngine.AI
{
    public class NavMeshAgent : Behaviour
    {
        Vector3? target;
        public float speed = 3.5f;

        public Vector3 destination { get => target ?? transform.position; set => target = value; }

        // Straight toward the destination at its speed, in scaled time.
        internal override void Tick(float dt)
        {
            // Unlike Unity's agent, it ignores the navigation mesh, obstacles, acceleration and
            // stopping distance.
            var way = destination - transform.position;
            transform.position += way.magnitude <= speed * Time.deltaTime ? way : way.normalized * speed * Time.deltaTime;
        }
    }

    public class NavMeshObstacle : Behaviour
    {
        public float radius = 0.5f;
    }
}

namespace UnityEngine.UI
{
    public class RawImage : Behaviour { }
}
