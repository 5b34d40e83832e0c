using System;
using System.Collections.Generic;
using System.Linq;
using com.teldatia.game.protobuf;
using UnityEngine;
using Xunit;

// Gems: the gem bag (GemModule) as the server's gem list fills it and the gem views read it. Of GemstoneNetWorkModule's
// requests only the bag's (GemBagPacket, as the assemble screen opens) has a caller: the compose screen's buttons have
// empty handlers and the assemble screen's Btn_Embed none, with no hole or role chosen for the inlay request.
[Collection("engine")]
public class GemTests
{
    // Three gem kinds: kind 1 is colour 2, kinds 2 and 3 colour 1; OtherSettingsData row 2 (the bag size) is 3.
    static readonly Dictionary<string, string> s_Gems = new Dictionary<string, string>
    {
        ["GemTypeData"] = "gemTypeID|itemID|quality|color|starRank┤\n1|NULL|1|2|1┤\n2|NULL|1|1|1┤\n3|NULL|1|1|1┤\n",
    };

    [Fact]
    public void The_servers_gems_fill_the_bag_by_colour_then_kind_and_the_bag_is_full_at_its_size()
    {
        FeatureTables.LoadOnFakeServer(s_Gems);
        GemModule gems = Singleton<GemModule>.Ins;
        gems.SetGemsFromServer(new List<GemClass>
        {
            new GemClass { serialID = 41, gemID = 1 },
            new GemClass { serialID = 42, gemID = 3 },
            new GemClass { serialID = 43, gemID = 2 },
            new GemClass { serialID = 44, gemID = 0 },      // no kind: an empty gem
        });

        List<Gem> bag = gems.GetGem_All();
        Assert.Equal(new[] { -1, 2, 3, 1 }, bag.Select(g => g.TypeID));
        Assert.True(gems.isGemBagFull());

        bag.RemoveAt(0);                                    // the list handed out is a copy
        Assert.True(gems.isGemBagFull());
        gems.RemoveGem(gems.GetGem_All()[3]);
        gems.RemoveGem(gems.GetGem_All()[2]);
        Assert.False(gems.isGemBagFull());
    }
}
