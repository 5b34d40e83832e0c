/*
 * Lists ten popup text keys, valued 0 through 9 in the order declared.
 */
namespace eGameText.UIPhrase
{
    public enum TeachPop
    {
        teach_1_zax,
        teach_2_zoe,
        teach_3_aji,
        teach_4_chris,
        teach_op2_text1,
        teach_op2_text2,
        teach_op2_text3,
        teach_op2_text4,
        teach_op2_text5,
        teach_op2_text6,
    }
}
