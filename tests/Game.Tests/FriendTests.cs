/*
 * Logs in, opens the friend list from the main menu and adds a recommended player, then checks
 * that after the recommendation panel closes, the friend list shows the new friend in a row of its
 * own.
 */
using Xunit;

public class FriendTests
{
    [Fact]
    public void TheFriendListOpensAndARecommendedPlayerIsAdded()
    {
        // The new friend is waited for as friend20002, next to the existing friend20001.
        string output = Session.Run(Session.LogIn + "wait 1\n" +
            "click UI_carMain/objRight/ScrollView/objMove/btnEvent7\n" +
            "until UI_carFriends/Listview/Grid/friend20001/FriendInfo/FriendName Ann\n" +
            "click UI_carFriends/btnRecommend\n" +
            "until UI_carFriendsRecommend/List/Recommend01/FriendInfo/FriendName Bob\n" +
            "click UI_carFriendsRecommend/List/Recommend01/btnAdd\n" +
            "wait 1\n" +
            "key Escape\n" +
            "until UI_carFriends/Listview/Grid/friend20002/FriendInfo/FriendName Bob");
        Assert.Contains("friend20001/FriendInfo/FriendName Ann: shown", output);
        Assert.Contains("Recommend01/FriendInfo/FriendName Bob: shown", output);
        Assert.Contains("friend20002/FriendInfo/FriendName Bob: shown", output);
    }
}
