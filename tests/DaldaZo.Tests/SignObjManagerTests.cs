/*
 * Exercises SignObjManager's result handoff the way the main window and the pages use it. Each
 * test calls the update methods directly, then reads the results through SignObj's
 * GetCommandResult methods as JSON. The tests check several rules. A result is read once, and the
 * next poll gives Processing. The canvas's new sign data queue up one per poll. Each image part
 * has its own Data field. Completions tell the console to exit the pushed page.
 */
using DaldaZo;
using DaldaZo.Class;
using Newtonsoft.Json;
using Xunit;

// SignObjManager keeps its state in static fields: no two tests may run at once.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace DaldaZo.Tests
{
    // Console_Command and SignPad_Command post to the WPF main window, which does not run here:
    // these tests hand results in as the main window does and poll through the pages' host object.
    public class SignObjManagerTests
    {
        /// <summary>
        /// SignObj holds no state, so a new one per poll still reads SignObjManager's current
        /// static result.
        /// </summary>
        private static TALVORIAWebSignEvent ConsolePoll()
        {
            return JsonConvert.DeserializeObject<TALVORIAWebSignEvent>(new SignObj().Console_GetCommandResult());
        }

        private static TALVORIAWebSignEvent SignPadPoll()
        {
            return JsonConvert.DeserializeObject<TALVORIAWebSignEvent>(new SignObj().SignPad_GetCommandResult());
        }

        /// <summary>
        /// A device error is reported on the push command's result, and the first poll consumes it.
        /// </summary>
        [Fact]
        public void PushedPage_ResultIsReadOnce_AndDeviceErrorExitsThePage()
        {
            SignObjManager.Console_UpdateCommandResult_SignPadDeviceError();
            TALVORIAWebSignEvent evt = ConsolePoll();
            Assert.Equal(CommandEnum.CMDID_PUSH_WEBPAGE_TO_SIGNPAD, evt.Command);
            Assert.Equal("ExitWebPageDueToSignPadError", evt.Result);
            // A second poll finds nothing new and reads Processing.
            Assert.Equal("Processing", ConsolePoll().Result);

            // The argument 0 reads back as Success and 1 as Failed.
            SignObjManager.Console_UpdateCommandResult_CMDID_PUSH_WEBPAGE_TO_SIGNPAD(0);
            Assert.Equal("Success", ConsolePoll().Result);
            Assert.Equal("Processing", ConsolePoll().Result);

            SignObjManager.Console_UpdateCommandResult_CMDID_PUSH_WEBPAGE_TO_SIGNPAD(1);
            Assert.Equal("Failed", ConsolePoll().Result);
        }

        [Fact]
        public void SignCanvas_NewSignDataComesOutOnePerPollInOrder()
        {
            // Sets the last sign pad command id directly, so the polls below answer for the canvas
            // update command.
            SignObjManager.m_nLastSignPadCommandID = CommandEnum.CMDID_UPDATE_SIGN_CANVAS_INFO;
            SignObjManager.SignPad_UpdateCommandResult_CMDID_UPDATE_SIGN_CANVAS_INFO(true);
            Assert.Equal("Success", SignPadPoll().Result);

            // The string overload queues data: two updates come out as two polls in order, and a
            // third poll then reads Processing.
            SignObjManager.SignPad_UpdateCommandResult_CMDID_UPDATE_SIGN_CANVAS_INFO("first");
            SignObjManager.SignPad_UpdateCommandResult_CMDID_UPDATE_SIGN_CANVAS_INFO("second");
            TALVORIAWebSignEvent evt = SignPadPoll();
            Assert.Equal("NewSignData", evt.Result);
            Assert.Equal("first", evt.Data);
            evt = SignPadPoll();
            Assert.Equal("NewSignData", evt.Result);
            Assert.Equal("second", evt.Data);
            Assert.Equal("Processing", SignPadPoll().Result);

            // the clear's result is read once, then the polls go back to the canvas's new sign data
            SignObjManager.m_nLastSignPadCommandID = CommandEnum.CMDID_CLEAR_SIGN_CANVAS_DATA;
            SignObjManager.SignPad_UpdateCommandResult_CMDID_CLEAR_SIGN_CANVAS_DATA(0);
            evt = SignPadPoll();
            Assert.Equal(CommandEnum.CMDID_CLEAR_SIGN_CANVAS_DATA, evt.Command);
            Assert.Equal("Success", evt.Result);
            SignObjManager.SignPad_UpdateCommandResult_CMDID_UPDATE_SIGN_CANVAS_INFO("third");
            Assert.Equal("third", SignPadPoll().Data);
        }

        [Fact]
        public void SignImages_EmptyImageFails_GoodOneSucceedsWithEachPartInItsField()
        {
            // An empty PNG makes the whole result Failed even though the other parts are present.
            SignObjManager.SignPad_UpdateCommandResult_CMDID_GET_SIGN_IMAGE_BASE64_DATA(string.Empty, "pdf", "svg", "fp");
            Assert.Equal("Failed", SignPadPoll().Result);

            SignObjManager.SignPad_UpdateCommandResult_CMDID_GET_SIGN_IMAGE_BASE64_DATA("png", "pdf", "svg", "fp");
            TALVORIAWebSignEvent evt = SignPadPoll();
            Assert.Equal(CommandEnum.CMDID_GET_SIGN_IMAGE_BASE64_DATA, evt.Command);
            Assert.Equal("Success", evt.Result);
            // The arguments come in the order png, pdf, svg, fp, but the fields hold pdf, png,
            // svg, fp.
            Assert.Equal(new[] { "pdf", "png", "svg", "fp" }, new[] { evt.Data, evt.Data2, evt.Data3, evt.Data4 });

            // The final image follows the same rule: an empty image fails, and otherwise Data
            // holds it.
            SignObjManager.SignPad_UpdateCommandResult_CMDID_GET_FINAL_SIGN_IMAGE_BASE64_DATA(string.Empty);
            Assert.Equal("Failed", SignPadPoll().Result);
            SignObjManager.SignPad_UpdateCommandResult_CMDID_GET_FINAL_SIGN_IMAGE_BASE64_DATA("final");
            evt = SignPadPoll();
            Assert.Equal("Success", evt.Result);
            Assert.Equal("final", evt.Data);
        }

        [Fact]
        public void Completions_ExitTheConsoleFromThePushedPage()
        {
            // A sign completion reaches both sides: the console reads ExitWebPage with the page
            // type as text, "1" for sign completion, and the pad reads Success.
            SignObjManager.SignPad_UpdateCommandResult_CMDID_SIGN_COMPLETED();
            TALVORIAWebSignEvent evt = ConsolePoll();
            Assert.Equal("ExitWebPage", evt.Result);
            Assert.Equal(((int)PushWebPageTypeEnum.SIGN_COMPLETION).ToString(), evt.Data);
            Assert.Equal("Success", SignPadPoll().Result);

            SignObjManager.SignPad_UpdateCommandResult_CMDID_MULTI_SIGN_COMPLETED("pdf");
            evt = ConsolePoll();
            Assert.Equal("ExitWebPage", evt.Result);
            Assert.Equal(((int)PushWebPageTypeEnum.MULTI_SIGN).ToString(), evt.Data);
            Assert.Equal("Success", SignPadPoll().Result);

            // For service reviews, the console gets the exit result, and a second console poll
            // shows it was consumed.
            SignObjManager.SignPad_UpdateCommandResult_CMDID_SERVICE_REVIEWS_COMPLETED();
            evt = ConsolePoll();
            Assert.Equal("ExitWebPage", evt.Result);
            Assert.Equal(((int)PushWebPageTypeEnum.SERVICE_REVIEWS).ToString(), evt.Data);
            Assert.Equal("Processing", ConsolePoll().Result);
        }
    }
}
