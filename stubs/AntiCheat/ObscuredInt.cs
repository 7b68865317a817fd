// Stand-in for the Anti-Cheat Toolkit (CodeStage.AntiCheat.ObscuredTypes): ObscuredInt holds a
// plain int here; it converts to and from int as the package's type does.
namespace CodeStage.AntiCheat.ObscuredTypes
{
    [System.Serializable]
    public struct ObscuredInt : System.IEquatable<ObscuredInt>
    {
        private int m_value;

        private ObscuredInt(int value) { m_value = value; }

        public static implicit operator ObscuredInt(int value) { return new ObscuredInt(value); }
        public static implicit operator int(ObscuredInt value) { return value.m_value; }

        public bool Equals(ObscuredInt other) { return m_value == other.m_value; }
        public override bool Equals(object obj) { return obj is ObscuredInt o && Equals(o); }
        public override int GetHashCode() { return m_value.GetHashCode(); }
        public override string ToString() { return m_value.ToString(); }
    }
}
