// Stand-in for Unity's navigation (not Unity): no navmesh; an enabled agent walks straight at its
// destination at its speed and stops once within stoppingDistance of it.
namespace UnityEngine.AI
{
    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f;
        public float stoppingDistance;
        Vector3 target;
        bool going;

        public Vector3 destination
        {
            get => target;
            set
            {
                target = value;
                going = true;
            }
        }

        void Update()
        {
            Vector3 way = target - transform.position;
            float distance = way.magnitude;
            if (going && distance > stoppingDistance)
            {
                transform.position += way * (System.MathF.Min(speed * Time.deltaTime, distance) / distance);
            }
        }
    }
}
