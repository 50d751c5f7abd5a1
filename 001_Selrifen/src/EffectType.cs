public enum EffectType
{
    Particle,
    Spine
}
