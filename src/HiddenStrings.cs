/*
 * The program reads its texts through look-ups that hide them from a reader. The table behind them is
 * not part of the source, so this file stands in for it: every id answers with a placeholder, the id
 * itself as text, which keeps every key and request name distinct and the same wherever it is read.
 * Each other name the code calls hands on to yMs8kGHnxK8u8PsnAJ.D75ygOBQH.
 */
namespace X4vckRISblwYfhcLu1
{
    public static class yMs8kGHnxK8u8PsnAJ
    {
        public static string D75ygOBQH(int id) => id.ToString();
    }
}

namespace DraneTro.rObjects.X4vckRISblwYfhcLu1
{
    public static class yMs8kGHnxK8u8PsnAJ
    {
        public static string D75ygOBQH(int id) => global::X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(id);
    }
}

namespace DraneTro.Protection
{
    public static class StringTable
    {
        public static string Get(int id) => global::X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(id);
    }
}

namespace Abv9LVGLme6DnuTi2C
{
    /// <summary>The obfuscator's start-up call; there is nothing to start.</summary>
    public static class QG1JNMDDCVMQeEY2Tq
    {
        public static void ceq() { }
    }
}

namespace DraneTro
{
    public static class StringTable
    {
        public static string Get(int id) => global::X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(id);
    }

    public static class StringDecoder
    {
        public static string Decode(int id) => global::X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(id);
    }

    public static class A
    {
        public static string F(int id) => global::X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(id);
    }

    public static class org006
    {
        public static string Distance(int id) => global::X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(id);
    }

    public static class Res
    {
        public static string GetStr(int id) => global::X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(id);
    }

    /// <summary>Keys of the texts ConfigFrmWarOpration reads through RxString.</summary>
    public enum RxS
    {
        RX, button10, button9, checkBox1, checkBox10, checkBox11, checkBox1_Text, checkBox2, checkBox3, checkBox4,
        checkBox5, checkBox6, checkBox7, checkBox9, groupBox1, label2, label3, label3_Text, label4, label4_Text,
        label5, label5_Text, label6, label7, listObjectBox1, listObjectBox2, numericUpDown1, panel3, panel4,
        textBox1, textBox1_Text, 乱斗, 促退后, 启用自动征战挂机, 失败时, 屯田状态, 征战挂机自动执行设置, 扣除, 找回,
        挂机征战自动完成时择机触发屯田屯水城池列表无序即下列城池列表中任一城池为空闲状态即执行, 挂机时设置为个人账户默认, 江东六郡, 治疗,
        湘楚浔南, 盟粮, 返还, 野地
    }

    public static class RxString
    {
        public const string cb_1 = "cb_1";

        public static string RxGetString(RxS key) => global::X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH((int)key);
    }
}
