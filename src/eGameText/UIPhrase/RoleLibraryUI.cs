namespace eGameText.UIPhrase
{
    /// <summary>
    /// Keys for the role library and accumulation rewards.
    /// </summary>
    public enum RoleLibraryUI
    {
        title,

        dress_vocation,

        role_shred_not_owned,   // 未擁有該英雄碎片

        gain_way,

        accumulate_star,        // 星星累積獎勵
        accumulate_power,   // 戰力累積獎勵
        reward_star,            // x N
        reward_power,       // + NN

        /// <summary>
        /// Shown together with the next key, which supplies the {0} star count.
        /// </summary>
        tip_accumulate_star_1,  // 累積收合的英靈等級總和達20星以上, 最終需要
        tip_accumulate_star_2,  // {0}星，可得到獎勵 (這是星星累積獎勵)
        
        /// <summary>
        /// Its placeholders appear as {1} then {0}, so argument order is power total first and
        /// reward second.
        /// </summary>
        tip_accumulate_power,   // 提升政變以上英靈的戰力，累積提升總值+{1}， 可獲得 {0}。 (這是戰力累積獎勵)


    }
}
