/*
 * A mutable class of three floats for positions in table data, distinct from the Vector3 struct,
 * plus a flip-type enum with two members.
 */
namespace LocalDataProto
{
    /// <summary>
    /// 表中保存的三维向量
    /// </summary>
    /********************************************/
    public class PbVector3
    {
        public float x;
        public float y;
        public float z;
    }

    /// <summary>
    /// 物体的翻转方式
    /// </summary>
    /********************************************/
    public enum KK_OBJECT_FLIP_TYPE
    {
        KK_OBJECT_FLIP_TYPE_COMMON,
        KK_OBJECT_FLIP_TYPE_ALL,
    }
}
