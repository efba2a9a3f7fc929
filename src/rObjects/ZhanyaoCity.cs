/*
 * A plain record of one queued city: type, ids, open flag and next start time.
 */
namespace DraneTro.rObjects
{
    /// <summary>
    /// 占曜队列城池
    /// </summary>
    class ZhanyaoCity
    {
        public int type;
        public string cid;
        public int isOpen;
        public int nextStartTime;
        public string cidStr;
    }
}
