// Stand-in for the Unity engine (UnityEngine): the legacy particle emitter, kept as its settings
// and a count of the particles it has emitted (none are simulated).
namespace UnityEngine
{
    /// <summary>Emission uses the mean of minEmission and maxEmission (particles per second while emit
    /// is on, and per Emit() burst), so it draws nothing from Random and leaves the game's sequence alone.</summary>
    public class ParticleEmitter : Component, IEngineTick
    {
        internal int m_emitted;
        float m_carry;

        public bool emit { get; set; } = true;
        public float minSize { get; set; } = 0.1f;
        public float maxSize { get; set; } = 0.1f;
        public float minEnergy { get; set; } = 3f;
        public float maxEnergy { get; set; } = 3f;
        public float minEmission { get; set; } = 50f;
        public float maxEmission { get; set; } = 50f;
        public float emitterVelocityScale { get; set; } = 0.05f;
        public Vector3 worldVelocity { get; set; }
        public Vector3 localVelocity { get; set; }
        public Vector3 rndVelocity { get; set; }
        public bool rndRotation { get; set; }
        public float angularVelocity { get; set; }
        public float rndAngularVelocity { get; set; }

        float MeanEmission { get { return (minEmission + maxEmission) * 0.5f; } }

        public void Emit() { m_emitted += (int)System.Math.Round(MeanEmission); }

        public void Emit(Vector3 pos, Vector3 velocity, float size, float energy, Color color, float rotation, float angularVelocity)
        {
            m_emitted++;
        }

        void IEngineTick.EngineTick(float deltaTime)
        {
            if (!emit) return;
            m_carry += MeanEmission * deltaTime;
            int whole = (int)m_carry;
            m_emitted += whole;
            m_carry -= whole;
        }

        internal override void AfterClone()
        {
            m_emitted = 0;
            m_carry = 0f;
        }
    }
}
