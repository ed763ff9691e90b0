/*
 * Drives the modal dialog and the short message box in the Home scene. The tests check which
 * buttons show, which taps close the dialog, and how a new Show overrides a close that has not
 * finished yet. Taps go through the panel object's own Button after the mouse position is set, and
 * frames run between steps so that closes can complete.
 */
using Syrevia;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class DialogTests : Table
{
    ModalPanel modal;

    GameObject Panel { get { return modal.modalPanelObject; } }

    /// <summary>
    /// Loads the Home scene before fetching the dialog instance, so the instance belongs to the
    /// freshly built scene.
    /// </summary>
    void Open()
    {
        Start("--scene", "Home");
        modal = ModalPanel.Instance();
    }

    /// <summary>
    /// The panel object itself holds the Button that takes the tap. Engine.Run logs an exception
    /// from the click instead of throwing it into the test.
    /// </summary>
    void TapAt(float x, float y)
    {
        Input.mousePosition = new Vector3(x, y);
        Engine.Run(Panel.GetComponent<Button>().onClick.Invoke);
    }

    [Fact]
    public void TwoButtonsRunTheirActionThenCloseAndOnlyATapOutsideCloses()
    {
        Open();
        bool ran = false;
        modal.Show("Chơi tiếp?", "Hỏi", true, "Có", "Không", () => ran = true, null);
        Frames(0.5f);
        Assert.True(Panel.activeSelf);
        Assert.Equal("Chơi tiếp?", modal.alertText.text);
        Assert.True(modal.bottomPanel.activeSelf && modal.btn1.IsActive() && modal.btn2.IsActive() && !modal.btn3.IsActive());
        Assert.Equal("Không", modal.btn2.GetComponentInChildren<Text>().text);

        Engine.Run(modal.btn1.onClick.Invoke);
        Assert.True(ran);
        // The panel is still shown after the first Frames(0.2f) and hidden after the second, so
        // closing after a button press happens over later frames, not at the click.
        Frames(0.2f);
        Assert.True(Panel.activeSelf);
        Frames(0.2f);
        Assert.False(Panel.activeSelf);

        modal.Show("Chơi tiếp?", "Hỏi", true, "Có", "Không", null, null);
        Frames(0.5f);
        // With buttons shown, a tap at (1, 1) leaves the dialog open and a tap at (5, 1) closes
        // it, as the test's name expects of a tap on the box and one outside it.
        TapAt(1, 1);
        Frames(0.5f);
        Assert.True(Panel.activeSelf);
        TapAt(5, 1);
        Frames(0.5f);
        Assert.False(Panel.activeSelf);
    }

    [Fact]
    public void WithoutButtonsAnyTapCloses()
    {
        Open();
        modal.Show("Hết giờ");
        Frames(0.5f);
        Assert.False(modal.bottomPanel.activeSelf);
        TapAt(0, 0);
        Frames(0.5f);
        Assert.False(Panel.activeSelf);
    }

    [Fact]
    public void AnEmptyMessageShowsNothingAndAShowKeepsAPendingCloseOpen()
    {
        Open();
        // An empty message never activates the panel.
        modal.Show(string.Empty);
        Assert.False(Panel.activeSelf);

        modal.Show("Một");
        Frames(0.5f);
        // Show comes right after ClosePanel, before any frame, and must cancel that close: the
        // text is the new one and the panel's first child ends at full scale.
        modal.ClosePanel();
        modal.Show("Hai");
        Frames(1f);
        Assert.True(Panel.activeSelf);
        Assert.Equal("Hai", modal.alertText.text);
        Assert.Equal(Vector3.one, modal.modalPanelObject.transform.GetChild(0).localScale);
    }

    [Fact]
    public void AShowRightAfterATapCloseOrFromAButtonStaysOpen()
    {
        Open();
        modal.Show("Một", "Hỏi", true, "Có", null);
        Frames(0.5f);
        // Each Show comes straight after a closing tap with no frame between, so the pending close
        // must not hide the new message.
        TapAt(5, 1);
        modal.Show("Hai");
        Frames(0.5f);
        Assert.True(Panel.activeSelf);
        TapAt(0, 0);
        modal.Show("Ba");
        Frames(0.5f);
        Assert.True(Panel.activeSelf);

        // The button's action itself calls Show, and the close that follows the click must leave
        // that new message open.
        modal.Show("Bốn", "Hỏi", true, "Có", () => modal.Show("Năm"));
        Frames(0.5f);
        Engine.Run(modal.btn1.onClick.Invoke);
        Frames(0.5f);
        Assert.True(Panel.activeSelf);
        Assert.Equal("Năm", modal.alertText.text);
    }

    [Fact]
    public void ASecondMessageCancelsTheFirstOnesClose()
    {
        Open();
        // After 1.5 the first message's 1 would be over, yet the box stays at scale 1 showing the
        // second. After 2.5 the second's 2 has passed and the box has scale 0.
        Message.Show("Một", 1f);
        Message.Show("Hai", 2f);
        Transform box = GameObject.FindGameObjectWithTag("MessageManager").transform.GetChild(0);
        Frames(1.5f);
        Assert.Equal(1f, box.localScale.x);
        Assert.Equal("Hai", box.GetComponentInChildren<Text>().text);
        Frames(1f);
        Assert.Equal(0f, box.localScale.x);
    }
}
