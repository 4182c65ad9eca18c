/*
 * Drives the book menu scene through the test host and checks what it leaves behind: the logged
 * audio, scene, Android and URL lines, the PlayerPrefs it writes, CommonData, and the objects
 * found in the scene. Each test starts BookScene, usually waits a tenth of a second for it to
 * settle, then invokes handlers by their "Class.Method" name, sometimes with a string argument.
 * Gate tests read the arithmetic question off the spawned parental gate and answer it through
 * GateAnswer, so they pass whatever numbers the gate picks. Values set after Host.Start only reach
 * code that reads them later, such as the next click or the next scene load.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class BookTests : GameTest
{
    /// <summary>
    /// Looked up by name on every use rather than cached, so each assertion sees the Book_Main of
    /// the scene loaded at that moment.
    /// </summary>
    static Book_Main Book
    {
        get { return GameObject.Find("Book").GetComponent<Book_Main>(); }
    }

    // The product that the parental gate asks for.
    static string GateAnswer()
    {
        // The Question text must read like "7 x 8 = ?" for the parsing below.
        string question = GameObject.Find("ParentalgateUI(Clone)").transform.Find("Question").GetComponent<Text>().text;
        // Splitting on both separators and dropping empty pieces turns "7 x 8 = ?" into "7" and
        // "8"; any other wording makes int.Parse throw or leaves too few factors.
        int[] factors = question.Split(new[] { " x ", " = ?" }, StringSplitOptions.RemoveEmptyEntries).Select(int.Parse).ToArray();
        // For that question this gives "56".
        return (factors[0] * factors[1]).ToString();
    }

    [Fact]
    public void ReturningToTheBookScalesTheCanvasShowsTheAppsAndBringsBackTheTab()
    {
        Host.Start("BookScene");
        Host.Wait(0.1f);
        // These are set after the first start, so only the reload through Loading, which goes to
        // curGameName, reads them.
        Screen.height = 1080;
        PlayerPrefs.SetString("StopNewApp", "1");
        PlayerPrefs.SetInt("LearnType", 1);
        CommonData.curGameName = "BookScene";
        SceneManager.LoadScene("Loading");
        Host.Wait(0.2f);

        Assert.Equal(1.5f, GameObject.Find("BookCanvas").GetComponent<Canvas>().scaleFactor);
        Assert.NotNull(GameObject.Find("BtnEnglish"));
        Assert.NotNull(GameObject.Find("BtnMath"));
        Assert.NotNull(GameObject.Find("BtnChineseWord"));
        Assert.NotNull(GameObject.Find("TrainLayout"));
        Assert.Null(GameObject.Find("LearnLayout"));
        // Two book_bg lines, one for the first start and one for the return, since Lines is not
        // cleared in between.
        Assert.Equal(2, Lines.Count(l => l == "audio: book_bg"));
    }

    /// <summary>
    /// Train first and then Learn, so both directions of the switch are checked and each layout and
    /// button sprite is seen in both states.
    /// </summary>
    [Fact]
    public void LearnAndTrainSwitchTheLayoutsAndTheButtonArt()
    {
        Host.Start("BookScene");
        Host.Wait(0.1f);

        Host.Call("Book_Main.Train_Click", null);
        Assert.False(Book.learnLayout.activeSelf);
        Assert.True(Book.trainLayout.activeSelf);
        Assert.Equal("btn_learn_untouched", Book.Learning.sprite.name);
        Assert.Equal("btn_train", Book.Training.sprite.name);

        Host.Call("Book_Main.Learn_Click", null);
        Assert.True(Book.learnLayout.activeSelf);
        Assert.False(Book.trainLayout.activeSelf);
        Assert.Equal("btn_learn", Book.Learning.sprite.name);
        Assert.Equal("btn_train_untouched", Book.Training.sprite.name);
    }

    /// <summary>
    /// Some buttons share or rename their target: Baobao_Home_Click and House_Click both lead to
    /// Frog_Scene, Post_Click to Pose_Scene and Food_Click to Shelf_Scene.
    /// </summary>
    [Theory]
    [InlineData("Animal_Click", "Animal_Scene")]
    [InlineData("Story_Click", "story_main")]
    [InlineData("Baobao_Home_Click", "Frog_Scene")]
    [InlineData("Fish_Click", "Fish_Scene")]
    [InlineData("Fruit_Click", "Fruit_Scene")]
    [InlineData("House_Click", "Frog_Scene")]
    [InlineData("Find_Abc", "FindAnswer")]
    [InlineData("Farm_Click", "Farm_Scene")]
    [InlineData("cloth_Click", "cloth")]
    [InlineData("Garden_Click", "Garden_Scene")]
    [InlineData("Post_Click", "Pose_Scene")]
    [InlineData("Musical_Click", "Musical_Scene")]
    [InlineData("Gift_Click", "Gift_Scene")]
    [InlineData("FamilyAnimal_Click", "Family_Animals")]
    [InlineData("LowercaseAlbum_Click", "LowercaseAlbum")]
    [InlineData("UppercaseAlbum_Click", "UppercaseAlbum")]
    [InlineData("NumbersAlbum_Click", "NumbersAlbum")]
    [InlineData("Food_Click", "Shelf_Scene")]
    public void EachGameButtonGoesThroughLoadingToItsScene(string button, string scene)
    {
        Host.Start("BookScene");
        Host.Wait(0.1f);

        Host.Call("Book_Main." + button, null);
        Host.Wait(0.1f);

        Assert.Equal(scene, CommonData.curGameName);
        // Skip(1) drops the scene line of the initial BookScene load; the next two must be Loading
        // and then the game, in that order.
        Assert.Equal(new[] { "scene: Loading", "scene: " + scene }, Lines.Where(l => l.StartsWith("scene: ")).Skip(1).Take(2));
    }

    [Fact]
    public void WhileLearningIsLockedALockedGameShowsTheTipForFiveSecondsAndLoadsNothing()
    {
        Host.Start("BookScene");
        Host.Wait(0.1f);
        // Set after the start, so it is read by the click itself.
        PlayerPrefs.SetInt("LearnLock", 1);

        Host.Call("Book_Main.Fruit_Click", null);
        // The waits bracket five seconds: the tip is still up at 4.9 and gone at 5.1.
        Host.Wait(4.9f);
        Assert.True(Book.tip.activeSelf);
        Host.Wait(0.2f);

        Assert.False(Book.tip.activeSelf);
        // Nothing was loaded: the scene is unchanged and no Loading line was logged.
        Assert.Equal("BookScene", Engine.SceneName);
        Assert.DoesNotContain("scene: Loading", Lines);
    }

    /// <summary>
    /// Each card training runs with no argument and with "1", and must store the same card set and
    /// count either way before loading Card_6.
    /// </summary>
    [Theory]
    [InlineData("Train_Fruit", null, "FruitCard", 12)]
    [InlineData("Train_Fruit", "1", "FruitCard", 12)]
    [InlineData("Train_Animal", null, "AnimalCard", 20)]
    [InlineData("Train_Animal", "1", "AnimalCard", 20)]
    [InlineData("Train_Fish", null, "FishCard", 10)]
    [InlineData("Train_Fish", "1", "FishCard", 10)]
    [InlineData("Train_FamilyAnimalCard", null, "FamilyAnimalCard", 9)]
    [InlineData("Train_FamilyAnimalCard", "1", "FamilyAnimalCard", 9)]
    [InlineData("Train_GardenCard", null, "PlantCard", 7)]
    [InlineData("Train_GardenCard", "1", "PlantCard", 7)]
    [InlineData("Train_FoodCard", null, "FoodCard", 6)]
    [InlineData("Train_FoodCard", "1", "FoodCard", 6)]
    [InlineData("Train_MusicalCard", null, "MusicalCard", 5)]
    [InlineData("Train_MusicalCard", "1", "MusicalCard", 5)]
    public void EachCardTrainingStoresItsCardsAndGoesToTheCardGame(string button, string arg, string cards, int count)
    {
        Host.Start("BookScene");
        Host.Wait(0.1f);

        Host.Call("Book_Main." + button, arg);
        Host.Wait(0.1f);

        Assert.Equal(cards, PlayerPrefs.GetString("CardGame"));
        Assert.Equal(count, PlayerPrefs.GetInt("ObjectNum"));
        Assert.Contains("scene: Card_6", Lines);
    }

    /// <summary>
    /// The movie button hands off to Android and moves to Loading while keeping curGameName on
    /// BookScene, so returnMainCallBack with "back" brings the book back.
    /// </summary>
    [Fact]
    public void TheMoviesGoToTheAndroidSideAndComeBackToTheBook()
    {
        Host.Start("BookScene");
        Host.Wait(0.1f);

        Host.Call("Book_Main.Movices_Click", null);
        Host.Wait(0.1f);
        Assert.Contains("android: GoToMovie", Lines);
        Assert.Equal("BookScene", CommonData.curGameName);
        Assert.Equal("Loading", Engine.SceneName);

        Host.Call("LoadingScene.returnMainCallBack", "back");
        Host.Wait(0.1f);
        Assert.Equal("BookScene", Engine.SceneName);
    }

    [Fact]
    public void WithoutTheMoviesTheMoviesButtonGoesFishing()
    {
        Host.Start("BookScene");
        Host.Wait(0.1f);
        // A showFlash of "0", set before the click, sends the movie button to Fish_Scene without
        // the Android call.
        PlayerPrefs.SetString("showFlash", "0");

        Host.Call("Book_Main.Movices_Click", null);
        Host.Wait(0.1f);

        Assert.DoesNotContain("android: GoToMovie", Lines);
        Assert.Contains("scene: Fish_Scene", Lines);
    }

    [Fact]
    public void ThePrivacyGateOpensTheSettingsOnTheRightAnswer()
    {
        Host.Start("BookScene");
        Host.Wait(0.1f);

        Host.Call("Book_Main.OnClickPrivacy", null);
        // The gate is instantiated under BookCanvas; after a right answer it is gone and the
        // settings panel appears under the same canvas.
        Assert.Equal("BookCanvas", GameObject.Find("ParentalgateUI(Clone)").transform.parent.name);
        Host.Call("ParentalgateBehaviour.OnAnswer", GateAnswer());
        Host.Wait(0.1f);

        Assert.Null(GameObject.Find("ParentalgateUI(Clone)"));
        Assert.Equal("BookCanvas", GameObject.Find("Setting(Clone)").transform.parent.name);
    }

    [Fact]
    public void AWrongAnswerClosesTheGateAndOpensNothing()
    {
        Host.Start("BookScene");
        Host.Wait(0.1f);

        Host.Call("Book_Main.OnClickPrivacy", null);
        // With the wrong answer "1" the gate still closes, but no settings panel is created.
        Host.Call("ParentalgateBehaviour.OnAnswer", "1");
        Host.Wait(0.1f);

        Assert.Null(GameObject.Find("ParentalgateUI(Clone)"));
        Assert.Null(GameObject.Find("Setting(Clone)"));
    }

    [Fact]
    public void HelpWithoutQQAsksToInstallIt()
    {
        Host.Start("BookScene");
        Host.Wait(0.1f);

        // Without SetAnswer, isQQClientAvailable does not report true, so the click shows the
        // install message instead of the gate.
        Host.Call("Book_Main.OnClickHelp", null);

        Assert.Contains("android: isQQClientAvailable", Lines);
        Text message = GameObject.Find("PanelMessage(Clone)").transform.Find("Message").GetComponent<Text>();
        Assert.Equal("您需要先安装QQ后，才能跟客服QQ进行聊天", message.text);
        // The message box is checked for centred text as well as its wording.
        Assert.Equal(TextAnchor.MiddleCenter, message.alignment);
        Host.Call("MessageBoxBehaviour.OnClose", null);
        // The wait gives the close a frame to take effect before the panel is looked for.
        Host.Wait(0.1f);
        Assert.Null(GameObject.Find("PanelMessage(Clone)"));
    }

    [Fact]
    public void HelpWithQQOpensTheChatBehindTheGate()
    {
        Host.Start("BookScene");
        Host.Wait(0.1f);
        // Makes the isQQClientAvailable call report true, so the click opens the parental gate
        // first.
        AndroidJavaObject.SetAnswer("isQQClientAvailable", true);

        Host.Call("Book_Main.OnClickHelp", null);
        // No URL is opened until the gate is passed.
        Assert.DoesNotContain(Lines, l => l.StartsWith("url: "));
        Host.Call("ParentalgateBehaviour.OnAnswer", GateAnswer());

        // The chat URL is compared character for character.
        Assert.Contains("url: mqq://im/chat?chat_type=wpa&uin=1234567890& version=1&src_type=web", Lines);
    }

    [Theory]
    [InlineData("GotoChineseWord", "GoToChineseWord")]
    [InlineData("GotoEnglish", "GoToEnglish")]
    [InlineData("GotoMath", "GotoMath")]
    public void TheAppButtonsCallTheAndroidSide(string button, string call)
    {
        // No wait after the start: the Android call is logged as soon as the handler runs, and
        // each expected name keeps its own casing, GotoMath beside GoToEnglish.
        Host.Start("BookScene");

        Host.Call("Book_Main." + button, null);

        Assert.Contains("android: " + call, Lines);
    }

    [Fact]
    public void AdsShowOneSecondAfterTheStartAndHideWhenTheSceneUnloads()
    {
        Host.Start("BookScene");
        // The two waits bracket the one-second delay; hideAds comes only once a game button leaves
        // the scene.
        Host.Wait(0.9f);
        Assert.DoesNotContain("android: showAds", Lines);
        Host.Wait(0.2f);
        Assert.Contains("android: showAds", Lines);
        Assert.DoesNotContain("android: hideAds", Lines);

        Host.Call("Book_Main.Animal_Click", null);
        Host.Wait(0.1f);

        Assert.Contains("android: hideAds", Lines);
    }
}
