/*
 * Gives tab pages hosted in a Page2D a shared way to record a pending action and carry it out
 * later. Callers set CancelThreadAction. EndThreadAction then performs that action, such as
 * switching tab or page, redrawing a graph, closing the app, or opening or creating a file. It
 * reads the target from fields stored on PageParent: m_ask_tab, m_next_page and m_ask_filename.
 */
using System;
using System.Windows;
using static Electre_Terra.Page2D;

namespace Electre_Terra
{
    public abstract class PageTab : System.Windows.Controls.Page
    {
        /// <summary>
        /// Starts as None. EndThreadAction treats null the same as None, as no pending action.
        /// </summary>
        public ECancelThreadAction? CancelThreadAction { get; set; } = ECancelThreadAction.None;

        // no direct access to parent since this page could be Open and Create
        public Page2D PageParent { get; set; }

        public abstract bool ThreadIsBusy();

        public abstract void FinishAllThread(Page2D.ECancelThreadAction action);

        public virtual void EndThreadAction()
        {
            // Null or None means no action is waiting.
            if (CancelThreadAction == null || CancelThreadAction == ECancelThreadAction.None)
                return;

            switch (CancelThreadAction)
            {
                case ECancelThreadAction.ChangeTab:
                    // The action is cleared before acting, so a later call to EndThreadAction does
                    // nothing unless a new action is set.
                    CancelThreadAction = ECancelThreadAction.None;
                    if (PageParent != null && PageParent.m_ask_tab != null)
                    {
                        PageParent.LoadFrame(PageParent.m_ask_tab.Value);
                        // The creation GUI is refreshed only when the destination is the 2D graph
                        // tab and the parent reports NeedUpdateCreate.
                        if (PageParent.m_ask_tab.Value == Page2D.ETabCreation.tabGraph2D && PageParent.NeedUpdateCreate)
                            PageParent.UpdateTabCreationGUI();
                    }
                    break;

                case ECancelThreadAction.ChangePage:
                    CancelThreadAction = ECancelThreadAction.None;
                    if (PageParent != null)
                        ((MainWindow)Application.Current.MainWindow).ChangePage(PageParent.m_next_page);
                    break;

                // This case leaves CancelThreadAction set after it runs. Each check starts the
                // drawing worker only for the graph whose tab is current, either graph 2D or
                // roll-along. It also requires that frame's content and worker to exist.
                case ECancelThreadAction.RedrawGraphGraphPage:
                    if (PageParent != null)
                        if (PageParent.TabCreation == ETabCreation.tabGraph2D &&
                            PageParent.FramePageGraph.Content != null &&
                            ((PageTabGraph2D)PageParent.FramePageGraph.Content).Graph.m_drawGraphWorker != null)
                            ((PageTabGraph2D)PageParent.FramePageGraph.Content).Graph.m_drawGraphWorker.RunWorkerAsync();

                    if (PageParent != null)
                        if (PageParent.TabCreation == ETabCreation.tabRollAlong &&
                            PageParent.FramePageGraphRollAlong.Content != null &&
                            ((PageTabRollAlong)PageParent.FramePageGraphRollAlong.Content).Graph.m_drawGraphWorker != null)
                            ((PageTabRollAlong)PageParent.FramePageGraphRollAlong.Content).Graph.m_drawGraphWorker.RunWorkerAsync();

                    break;

                case ECancelThreadAction.CloseApp:
                    CancelThreadAction = ECancelThreadAction.None;
                    Application.Current.Shutdown();
                    break;

                case ECancelThreadAction.OpenSqt:
                    CancelThreadAction = ECancelThreadAction.None;
                    if (PageParent != null && PageParent.m_ask_filename != null)
                        PageParent.OpenSqt(PageParent.m_ask_filename);
                    break;

                case ECancelThreadAction.NewFile:
                    CancelThreadAction = ECancelThreadAction.None;
                    if (PageParent != null && PageParent.m_ask_filename != null)
                        PageParent.NewFile(PageParent.m_ask_filename);
                    break;

                default:
                    // The value is copied before clearing, so the exception message can name the
                    // unsupported action while the page is left with no pending action.
                    ECancelThreadAction? tmp = CancelThreadAction;
                    CancelThreadAction = ECancelThreadAction.None;
                    throw new System.ArgumentException("Enum value " + tmp.ToString() + " not supported");
            }
        }
    }
}
