// Stand-in for the Unity engine's ParticleSystem (and the legacy ParticleEmitter), with no
// drawing. Each frame after Update a system on an active object moves its particles (in world
// space) and ages them; while playing it emits rateOverTime particles a second for its duration
// (again and again when looping). A particle starts at the system's position, moving along the
// system's forward (its local +z, as the engine's default cone emits) at startSpeed, pulled down by
// gravityModifier times 9.81, and lives startLifetime seconds. A particle that comes inside a
// Collider2D (only those set in the trigger module, or any active one when none is set) enters
// it: OnParticleTrigger is sent to the system's object, which can read and change those particles
// with GetTriggerParticles / SetTriggerParticles (Enter); a particle with no lifetime left dies.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityStandIn;

namespace UnityEngine
{
    public enum ParticleSystemTriggerEventType { Inside, Outside, Enter, Exit }
    public enum ParticleSystemStopBehavior { StopEmittingAndClear, StopEmitting }

    public class ParticleSystem : Component
    {
        static ParticleSystem() => Engine.FrameUpdate += () =>
        {
            foreach (var g in Engine.AllObjects().Where(g => g.activeInHierarchy).ToArray())
                foreach (var ps in g.GetComponents<ParticleSystem>()) ps.Simulate(Time.deltaTime);
        };

        public struct Particle
        {
            public Vector3 position { get; set; }
            public Vector3 velocity { get; set; }
            public float remainingLifetime { get; set; }
            public float startLifetime { get; set; }
            internal bool inside;
        }

        public struct TriggerModule
        {
            readonly ParticleSystem ps;
            internal TriggerModule(ParticleSystem ps) { this.ps = ps; }
            public void SetCollider(int index, Component collider)
            {
                while (ps.triggerColliders.Count <= index) ps.triggerColliders.Add(null);
                ps.triggerColliders[index] = collider;
            }
        }

        float duration = 5f, startLifetime = 5f, startSpeed = 5f, gravityModifier, rate = 10f, playTime, toEmit;
        int maxParticles = 1000;
        bool loop = true, emissionEnabled = true, playing, paused;
        List<Particle> particles = new List<Particle>();
        List<Component> triggerColliders = new List<Component>();
        readonly List<int> entered = new List<int>();

        public TriggerModule trigger => new TriggerModule(this);
        public bool isPlaying => playing && !paused;
        public bool isPaused => paused;

        IEnumerable<ParticleSystem> Family(bool withChildren) => withChildren ? GetComponentsInChildren<ParticleSystem>(true) : new[] { this };
        public void Play(bool withChildren = true)
        {
            foreach (var ps in Family(withChildren)) { if (!ps.playing) ps.playTime = ps.toEmit = 0; ps.playing = true; ps.paused = false; }
        }
        public void Stop(bool withChildren = true, ParticleSystemStopBehavior stopBehavior = ParticleSystemStopBehavior.StopEmitting)
        {
            foreach (var ps in Family(withChildren))
            {
                ps.playing = ps.paused = false;
                if (stopBehavior == ParticleSystemStopBehavior.StopEmittingAndClear) ps.particles.Clear();
            }
        }
        public void Pause(bool withChildren = true) { foreach (var ps in Family(withChildren)) ps.paused = true; }
        public void Clear(bool withChildren = true) { foreach (var ps in Family(withChildren)) ps.particles.Clear(); }
        public void Emit(int count)
        {
            for (int i = 0; i < count && particles.Count < maxParticles; i++)
                particles.Add(new Particle { position = transform.position, velocity = transform.forward * startSpeed, remainingLifetime = startLifetime, startLifetime = startLifetime });
        }

        public int GetTriggerParticles(ParticleSystemTriggerEventType type, List<Particle> into)
        {
            into.Clear();
            if (type == ParticleSystemTriggerEventType.Enter) into.AddRange(entered.Where(i => i < particles.Count).Select(i => particles[i]));
            return into.Count;
        }
        public void SetTriggerParticles(ParticleSystemTriggerEventType type, List<Particle> from)
        {
            if (type != ParticleSystemTriggerEventType.Enter) return;
            for (int i = 0; i < entered.Count && i < from.Count; i++) if (entered[i] < particles.Count) particles[entered[i]] = from[i];
        }

        void Simulate(float dt)
        {
            if (paused) return;
            var g = new Vector3(0, -9.81f * gravityModifier * dt, 0);
            for (int i = 0; i < particles.Count; i++)
            {
                var p = particles[i];
                p.velocity += g; p.position += p.velocity * dt; p.remainingLifetime -= dt;
                particles[i] = p;
            }
            particles.RemoveAll(p => p.remainingLifetime <= 0);
            if (playing)
            {
                playTime += dt;
                if (playTime > duration && !loop) { if (particles.Count == 0) playing = false; }
                else if (emissionEnabled) { toEmit += rate * dt; Emit((int)toEmit); toEmit -= (int)toEmit; }
            }

            if (particles.Count == 0) return;
            var colliders = triggerColliders.OfType<Collider2D>().Where(c => c != null && c.Live).ToArray();
            if (colliders.Length == 0 && triggerColliders.All(c => c is null)) colliders = Physics2D.Colliders().ToArray();
            for (int i = 0; i < particles.Count; i++)
            {
                var p = particles[i];
                bool inside = colliders.Any(c => c.OverlapPoint(p.position));
                if (inside && !p.inside) entered.Add(i);
                p.inside = inside;
                particles[i] = p;
            }
            if (entered.Count == 0) return;
            foreach (var mb in gameObject.GetComponents<MonoBehaviour>()) Messages.Send(mb, "OnParticleTrigger");
            entered.Clear();
        }
    }

    /// <summary>The legacy particle emitter, kept as a plain component.</summary>
    public class ParticleEmitter : Component { }
}
