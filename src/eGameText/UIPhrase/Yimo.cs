/*
 * Declares one enum of named constants; nothing else is defined here.
 */
namespace eGameText.UIPhrase
{
	public enum Yimo
	{
		/// <summary>
		/// Values are implicit, so open_count_down is 0 and each later member adds one, making
		/// point 34; inserting or reordering members shifts every value after that spot.
		/// </summary>
		open_count_down,
		boss_lv_and_name,
		yimo_store,
		yimo_rank,
		tip,
		yimo_tip,
		attack,
		broken,
		kill_can_reward,
		buy_count,
		activity_now,
		kill_all_server_today,
		my_rank,
		count_point,
		attack_count,
		end_count_down,
		buy_count_title,
		battle_start,
		not_open_time,
		week_rank_reward,
		rank,
		player_icon,
		player_name,
		power,
		reward_pass_by_mail_every_week,
		popup_tip1_format,
		hero_contribution,
		this_time_point,
		total_point,
		all_server_rank,
		back_to_fight,
		get_point,
		tip_cant_challenge,
		tip_atk_count_full,
		point
	}
}
