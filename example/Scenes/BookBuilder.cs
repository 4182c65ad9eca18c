/*
 * Wires Book_Main's fields to plain objects under a canvas. The train layout and the three subject
 * buttons start inactive, so the learn layout is the one shown. It then adds the ad object and
 * registers three dialog objects as prefabs under resource paths.
 */
using UnityEngine;
using UnityEngine.UI;

// BookScene: the home book with its learn and train tabs, the ads, and the prefabs of its dialogs.
public static class BookBuilder
{
    public static void Build()
    {
        GameObject canvas = new GameObject("BookCanvas", typeof(RectTransform));
        canvas.AddComponent<Canvas>();

        Book_Main book = Make.Obj("Book", 0, 0, canvas).AddComponent<Book_Main>();
        book.learnLayout = Make.Obj("LearnLayout", 0, 0, canvas);
        book.trainLayout = Make.Obj("TrainLayout", 0, 0, canvas);
        book.trainLayout.SetActive(false);
        book.Learning = Make.Obj("Learning", 0, 0, canvas).AddComponent<Image>();
        book.Training = Make.Obj("Training", 0, 0, canvas).AddComponent<Image>();
        book.learnLock = Make.Obj("LearnLock", 0, 0, book.learnLayout);
        book.trainLock = Make.Obj("TrainLock", 0, 0, book.trainLayout);
        book.tip = Make.Obj("Tip", 0, 0, canvas);
        book._player = Make.Audio("BookAudio");
        book._audioBg = Make.Clip("book_bg", 30);
        book.btnEnglish = Make.Obj("BtnEnglish", 0, 0, canvas);
        book.btnMath = Make.Obj("BtnMath", 0, 0, canvas);
        book.btnChineseWord = Make.Obj("BtnChineseWord", 0, 0, canvas);
        book.btnEnglish.SetActive(false);
        book.btnMath.SetActive(false);
        book.btnChineseWord.SetActive(false);

        Make.Obj("AndroidAd").AddComponent<AndroidAd>();

        GameObject gate = new GameObject("ParentalgateUI", typeof(RectTransform));
        // The dialogs' Text fields are set here because ParentalgateBehaviour and
        // MessageBoxBehaviour write to question and message without checking them.
        gate.AddComponent<ParentalgateBehaviour>().question = Make.Obj("Question", 0, 0, gate).AddComponent<Text>();
        Engine.RegisterPrefab("prefabs/ParentalgateUI", gate);

        GameObject message = new GameObject("PanelMessage", typeof(RectTransform));
        message.AddComponent<MessageBoxBehaviour>().message = Make.Obj("Message", 0, 0, message).AddComponent<Text>();
        Engine.RegisterPrefab("prefabs/PanelMessage", message);

        // The settings prefab is a bare RectTransform object with no component of its own.
        Engine.RegisterPrefab("Prefabs/setting/Setting", new GameObject("Setting", typeof(RectTransform)));
    }
}
