using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class StartTests : GameTest
{
    [Fact]
    public void FirstStartWritesTheDefaultsAndTheNextStartReadsThemBack()
    {
        Assert.Equal("", Exceptions());
        Assert.Equal(10, PlayerState.self._goldNum);
        Assert.Equal(21, PlayerState.self._diamondNum);
        Assert.Equal(1, PlayerState.self._gunIsBuy[0]);
        Assert.True(System.IO.File.Exists(save + "/CurrentPlayerData.dat"));
        Assert.True(UIManager.self._homepage.activeSelf);
        // The title intro (DelayCallImageMove) ran to its end: the white figures faded to black, the logo's gun shown.
        Assert.Equal(Color.black, UIManager.self._homePageWhiteManImage.GetComponent<Image>().color);
        Assert.True(UIManager.self._homePageLogoObjs[2].activeSelf && UIManager.self._homePageElectronicEffect.activeSelf);

        PlayerState.self._goldNum = 99;
        PlayerState.self.CurDataSave();
        Program.Start(save);
        Assert.Equal(99, PlayerState.self._goldNum);
        Assert.Equal(21, PlayerState.self._diamondNum);

        // A save of an earlier, shorter layout: what it holds is read, the start goes on, the next save is whole.
        string file = save + "/CurrentPlayerData.dat";
        long whole = new System.IO.FileInfo(file).Length;
        using (var fs = System.IO.File.Open(file, System.IO.FileMode.Open)) fs.SetLength(whole - 8);
        Program.Start(save);
        Assert.Equal("", Exceptions());
        Assert.Equal(99, PlayerState.self._goldNum);
        Tap("Canvas HomePagePlayGame");
        Assert.Equal(whole, new System.IO.FileInfo(file).Length);
    }

    [Fact]
    public void TheMenuLoadsEveryDataFileThroughItsManager()
    {
        Assert.Equal(16, GunDataManager.self.gundata.Length);
        Assert.Equal(48, LevelDataManager.self.leveldata.Length);
        Assert.Equal(2, RoleDataManager.self.roledata.Length);
        Assert.Equal(57, RoleDataManager.self.achievementdata.Length);
    }
}
