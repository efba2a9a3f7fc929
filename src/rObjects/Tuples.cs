/*
 * Small value groups the workers' selectors read: a barracks with its special-draft flag and the
 * total time left in its draft queue, and a field with the facts a gathering pass decides on.
 */
namespace DraneTro.rObjects
{
    class lx<T1, T2, T3>
    {
        public T1 tsflag;
        public T2 bytotltime;
        public T3 bToken;

        public lx(T1 tsflag, T2 bytotltime, T3 bToken)
        {
            this.tsflag = tsflag;
            this.bytotltime = bytotltime;
            this.bToken = bToken;
        }
    }

    class ma<T1, T2, T3, T4, T5, T6, T7, T8>
    {
        public T1 filed;
        public T3 okflag;
        public T4 isbao;
        public T5 ismywild;
    }
}
