/*
 * A pager user control that drives a GridView on the host page through session state. A BindUI
 * overload stores the grid's ID and either a paging list object or a DataTable, fills the page
 * drop-down, writes the counts into labels, binds the grid and then sets the four move buttons.
 * The list object, the DataTable and the grid ID live in Session under keys built from the page
 * type name and this control's ID, so each postback from the drop-down or an image button reads
 * them back. For a list, MovePage calls the object's own MovePage method by reflection and
 * rebinds; for a DataTable, the control raises onDataTableMovePaged so the host can supply the
 * next page. ResetComponents reads the label and selection that BindUI has just set, so it has to
 * run last.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Reflection;

namespace SelteRia.UserControl
{
    public partial class GridPagingControl : System.Web.UI.UserControl
    {
        private const BindingFlags oneLevelFlags = BindingFlags.Public;
        /// <summary>
        /// Each member maps to exactly one session key in GetSessionName.
        /// </summary>
        private enum SessionName
        {
            BindingObjectList,
            BindingGridView,
            BindingDataTable,
        }

        /// <summary>
        /// 資料表
        /// </summary>
        private DataTable _dataTable = null;

        /// <summary>
        /// 分頁清單
        /// </summary>
        private object _objectList = null;

        /// <summary>
        /// 清空 Session 物件
        /// </summary>
        private bool _clearSessionData;

        #region Paging Event
        /// <summary>
        /// DataTable 換頁事件
        /// </summary>
        public event EventHandler onDataTableMovePaged;

        /// <summary>
        /// 資料系結前事件
        /// </summary>
        public event EventHandler onMovePaged;
        #endregion Paging Event

        /// <summary>
        /// 資料系結
        /// </summary>
        private void BindingGridView()
        {
            // The grid ID is read from Session, not a field, because a fresh control instance is
            // built on each request; if no BindUI call has stored it yet, ToString on the missing
            // entry throws NullReferenceException, and the cast fails if the ID names a control
            // that is not a GridView.
            string bindingGridViewID = Session[GetSessionName(SessionName.BindingGridView)].ToString();
            GridView gridView = (GridView)Page.FindControl(bindingGridViewID);

            gridView.DataSource = _objectList;
            // Raised after DataSource is set but before DataBind, so handlers can still change the
            // grid or its source before rows are built.
            if (this.onMovePaged != null)
            {
                this.onMovePaged(this, new EventArgs());
            }
            try
            {
                gridView.DataBind();
            }
            catch (Exception ex)
            {
                throw ex;
            }
            // Runs after DataBind, so the grid already holds its rows when the list is emptied;
            // the list type needs a public method named Clear with no parameters, and GetMethod
            // returns null if there is none, which makes Invoke throw.
            if (_clearSessionData)
            {
                _objectList.GetType().GetMethod("Clear").Invoke(_objectList, null);
            }

            // A non-null list under this key is what sends later drop-down and button postbacks
            // into MovePage.
            Session[GetSessionName(SessionName.BindingObjectList)] = _objectList;
        }

        private void BindingGridView(DataTable dataTable)
        {
            string bindingGridViewID = Session[GetSessionName(SessionName.BindingGridView)].ToString();
            GridView gridView = (GridView)Page.FindControl(bindingGridViewID);

            gridView.DataSource = dataTable;

            // Stored before binding; its presence in Session makes later postbacks raise
            // onDataTableMovePaged instead of paging a list.
            Session[GetSessionName(SessionName.BindingDataTable)] = dataTable;
            if (this.onMovePaged != null)
            {
                this.onMovePaged(this, new EventArgs());
            }

            try
            {
                gridView.DataBind();
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 介面初始化
        /// </summary>
        /// <param name="gridViewID"></param>
        /// <param name="objectlist"></param>
        /// <param name="totalRecordCount"></param>
        public void BindUI(string gridViewID, object objectlist, int totalRecordCount)
        {
            // Single-page form: the drop-down holds only "1" and the label holds 1 as the page
            // count, so ResetComponents sees index 0 equal to 1 - 1 and disables all four buttons.
            // _clearSessionData keeps its current value, which is false on a fresh request
            // instance unless another overload set it earlier.
            Session[GetSessionName(SessionName.BindingGridView)] = gridViewID;
            _objectList = objectlist;

            dpdnPagaIndex.Items.Clear();
            dpdnPagaIndex.Items.Add(new ListItem("1"));

            lblCurrentPageValue.Text = "1";
            lbTotalRecordCountValue.Text = string.Format("{0} ", totalRecordCount);

            this.BindingGridView();
            this.ResetComponents();
        }

        /// <summary>
        /// 介面初始化
        /// </summary>
        /// <param name="gridViewID"></param>
        /// <param name="dataTable"></param>
        /// <param name="pageIndex"></param>
        /// <param name="totalRecordCount"></param>
        /// <param name="totalPageCount"></param>
        public void BindUI(string gridViewID, DataTable dataTable, int pageIndex, int totalRecordCount, int totalPageCount)
        {
            Session[GetSessionName(SessionName.BindingGridView)] = gridViewID;
            _dataTable = dataTable;

            _clearSessionData = true;

            dpdnPagaIndex.Items.Clear();
            // Item texts are 1-based while pageIndex is a zero-based position: with 5 pages,
            // pageIndex 2 selects the item "3".
            for (int index = 1; index <= totalPageCount; index++)
            {
                dpdnPagaIndex.Items.Add(new ListItem(index.ToString()));
            }

            // With no pages the list is empty and -1 leaves nothing selected; otherwise pageIndex
            // has to be below totalPageCount, or the SelectedIndex setter throws
            // ArgumentOutOfRangeException.
            if (totalPageCount <= 0)
            {
                dpdnPagaIndex.SelectedIndex = -1;
            }
            else
            {

                dpdnPagaIndex.SelectedIndex = pageIndex;
            }

            // This label carries the total page count, not the current page; MoveButton_Click and
            // ResetComponents parse it back with Convert.ToInt32, which accepts the trailing space
            // added here.
            lblCurrentPageValue.Text = string.Format("{0} ", totalPageCount);
            lbTotalRecordCountValue.Text = string.Format("{0} ", totalRecordCount);

            this.BindingGridView(_dataTable);
            this.ResetComponents();
        }

        /// <summary>
        /// 介面初始化
        /// </summary>
        /// <param name="gridViewID"></param>
        /// <param name="objectlist"></param>
        /// <param name="pageIndex"></param>
        /// <param name="totalRecordCount"></param>
        /// <param name="totalPageCount"></param>
        public void BindUI(string gridViewID, object objectlist, int pageIndex, int totalRecordCount, int totalPageCount)
        {
            Session[GetSessionName(SessionName.BindingGridView)] = gridViewID;
            _objectList = objectlist;

            // This overload always asks BindingGridView to clear the list after binding; the
            // six-argument overload lets the caller choose.
            _clearSessionData = true;

            dpdnPagaIndex.Items.Clear();
            for (int index = 1; index <= totalPageCount; index++)
            {
                dpdnPagaIndex.Items.Add(new ListItem(index.ToString()));
            }
            dpdnPagaIndex.SelectedIndex = totalPageCount <= 0 ? -1 : pageIndex;

            lblCurrentPageValue.Text = string.Format("{0} ", totalPageCount);
            lbTotalRecordCountValue.Text = string.Format("{0} ", totalRecordCount);

            this.BindingGridView();
            this.ResetComponents();
        }

        /// <summary>
        /// 介面初始化
        /// </summary>
        /// <param name="gridViewID"></param>
        /// <param name="objectlist"></param>
        /// <param name="pageIndex"></param>
        /// <param name="totalRecordCount"></param>
        /// <param name="totalPageCount"></param>
        /// <param name="clearSessionData">清空 Session 物件</param>
        public void BindUI(string gridViewID, object objectlist, int pageIndex, int totalRecordCount, int totalPageCount, bool clearSessionData)
        {
            Session[GetSessionName(SessionName.BindingGridView)] = gridViewID;
            _objectList = objectlist;

            _clearSessionData = clearSessionData;

            dpdnPagaIndex.Items.Clear();
            for (int index = 1; index <= totalPageCount; index++)
            {
                dpdnPagaIndex.Items.Add(new ListItem(index.ToString()));
            }
            dpdnPagaIndex.SelectedIndex = totalPageCount <= 0 ? -1 : pageIndex;

            lblCurrentPageValue.Text = string.Format("{0} ", totalPageCount);
            lbTotalRecordCountValue.Text = string.Format("{0} ", totalRecordCount);

            this.BindingGridView();
            this.ResetComponents();
        }

        /// <summary>
        /// Both checks run on their own, so if the list and the DataTable are both in Session, the
        /// list is paged first and the DataTable event is raised after; a handler can read
        /// PageIndex to find the new position.
        /// </summary>
        protected void dpdnPagaIndex_SelectedIndexChanged(object sender, EventArgs e)
        {
            _objectList = Session[GetSessionName(SessionName.BindingObjectList)];
            if (_objectList != null)
            {
                MovePage();
            }

            _dataTable = (DataTable)Session[GetSessionName(SessionName.BindingDataTable)];
            if (_dataTable != null)
            {
                if (this.onDataTableMovePaged != null)
                {
                    this.onDataTableMovePaged(this, new EventArgs());
                }
            }
        }

        /// <summary>
        /// 取得 DataTable 物件
        /// </summary>
        /// <returns></returns>
        public object GetDataTable()
        {
            // Returns the raw session entry, which is null if no DataTable overload of BindUI has
            // run in this session for this page type and control ID.
            return Session[GetSessionName(SessionName.BindingDataTable)];
        }

        /// <summary>
        /// 取得 ObjectList 物件
        /// </summary>
        /// <returns></returns>
        public object GetObjectList()
        {
            return Session[GetSessionName(SessionName.BindingObjectList)];
        }

        /// <summary>
        /// For example, page type Orders and control ID Pager give "OrdersPagerBindingGridView";
        /// two pagers on one page get separate keys, while every instance of the same page type in
        /// one session shares them.
        /// </summary>
        private string GetSessionName(SessionName name)
        {
            switch (name)
            {
                case SessionName.BindingObjectList:
                    return string.Format("{0}{1}BindingObjectList", this.Page.GetType().Name, this.ID);
                case SessionName.BindingGridView:
                    return string.Format("{0}{1}BindingGridView", this.Page.GetType().Name, this.ID);
                case SessionName.BindingDataTable:
                    return string.Format("{0}{1}BindingDataTable", this.Page.GetType().Name, this.ID);
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// 目前的頁數索引
        /// </summary>
        public int PageIndex
        {
            // Zero-based position in the drop-down; -1 when the list is empty, and the setter
            // throws if the value is out of range.
            get { return dpdnPagaIndex.SelectedIndex; }
            set { dpdnPagaIndex.SelectedIndex = value; }
        }

        /// <summary>
        /// Worked example with 5 pages: at index 4, "next" fails 4 &lt; 4 and stays at 4, and
        /// "last" sets 4; at index 0, "previous" stays at 0. An unknown CommandArgument leaves the
        /// index unchanged, but the grid is still rebound below.
        /// </summary>
        protected void MoveButton_Click(object sender, ImageClickEventArgs e)
        {
            int selectedIndex = dpdnPagaIndex.SelectedIndex;
            int totalPageCount = Convert.ToInt32(lblCurrentPageValue.Text);
            string commandArgument = ((ImageButton)sender).CommandArgument;

            if (commandArgument != null)
            {
                if (commandArgument == "first")
                {
                    if (selectedIndex > 0)
                    {
                        selectedIndex = 0;
                    }
                }
                else if (commandArgument == "previous")
                {
                    if (selectedIndex > 0)
                    {
                        selectedIndex--;
                    }
                }
                else if (commandArgument == "next")
                {
                    if (selectedIndex < totalPageCount - 1)
                    {
                        selectedIndex++;
                    }
                }
                else if (commandArgument == "last")
                {
                    // No range check here; with a count of 0 this gives -1, but ResetComponents
                    // disables every button in that case.
                    selectedIndex = totalPageCount - 1;
                }
            }

            dpdnPagaIndex.SelectedIndex = selectedIndex;

            // Handled the same way as dpdnPagaIndex_SelectedIndexChanged, so buttons and the
            // drop-down follow one path.
            _objectList = Session[GetSessionName(SessionName.BindingObjectList)];
            if (_objectList != null)
            {
                MovePage();
            }

            _dataTable = (DataTable)Session[GetSessionName(SessionName.BindingDataTable)];
            if (_dataTable != null)
            {
                if (this.onDataTableMovePaged != null)
                {
                    this.onDataTableMovePaged(this, new EventArgs());
                }
            }
        }

        /// <summary>
        /// 依分頁清單與目前頁數索引跳轉分頁
        /// </summary>
        private void MovePage()
        {
            // Read again from Session rather than the field, so Refresh also works on a request
            // where no BindUI call has run.
            _objectList = Session[GetSessionName(SessionName.BindingObjectList)];
            if (_objectList == null)
            {
                throw new Exception("尚未連繫清單物件!");
            }

            int pageIndex = dpdnPagaIndex.SelectedIndex;
            // The list type must expose a public method named MovePage that takes the zero-based
            // page index as its single argument; the lookup is by name alone, so an overloaded
            // name makes GetMethod throw AmbiguousMatchException.
            MethodInfo info = _objectList.GetType().GetMethod("MovePage");

            info.Invoke(_objectList, new object[] { pageIndex });
            // Rebinding goes through BindingGridView, which may clear the list again and stores it
            // back under the same key.
            this.BindingGridView();
            this.ResetComponents();
        }

        protected void Page_Load(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// 重新載入目前頁面
        /// </summary>
        public void Refresh()
        {
            // Moves to the page already selected in the drop-down, which rebinds the grid with the
            // list's current contents; it throws when no list is in Session.
            MovePage();
        }

        /// <summary>
        /// 更新跳頁 Components
        /// </summary>
        public void ResetComponents()
        {
            // Worked example with 3 pages: index 0 disables first and previous and enables next
            // and last; index 1 enables all four; index 2 enables first and previous and disables
            // next and last. With a single page, index 0 matches both checks and all four are
            // disabled.
            int selectedIndex = dpdnPagaIndex.SelectedIndex;
            int totalPageCount = Convert.ToInt32(lblCurrentPageValue.Text);

            // Zero pages covers an empty drop-down, where SelectedIndex is -1 and the per-edge
            // checks below would not match.
            if (totalPageCount == 0)
            {
                btnMoveFirst.Enabled = false;
                btnMovePrevious.Enabled = false;
                btnMoveNext.Enabled = false;
                btnMoveLast.Enabled = false;

                btnMoveFirst.ImageUrl = "../images/First_Disabled.gif";
                btnMovePrevious.ImageUrl = "../images/Previous_Disabled.gif";
                btnMoveNext.ImageUrl = "../images/Next_Disabled.gif";
                btnMoveLast.ImageUrl = "../images/Last_Disabled.gif";
            }
            else
            {
                if (selectedIndex == 0)
                {
                    btnMoveFirst.Enabled = false;
                    btnMoveFirst.ImageUrl = "../images/First_Disabled.gif";

                    btnMovePrevious.Enabled = false;
                    btnMovePrevious.ImageUrl = "../images/Previous_Disabled.gif";
                }
                else
                {
                    btnMoveFirst.Enabled = true;
                    btnMoveFirst.ImageUrl = "../images/First.gif";

                    btnMovePrevious.Enabled = true;
                    btnMovePrevious.ImageUrl = "../images/Previous.gif";
                }

                if (selectedIndex == totalPageCount - 1)
                {
                    btnMoveNext.Enabled = false;
                    btnMoveNext.ImageUrl = "../images/Next_Disabled.gif";

                    btnMoveLast.Enabled = false;
                    btnMoveLast.ImageUrl = "../images/Last_Disabled.gif";
                }
                else
                {
                    btnMoveNext.Enabled = true;
                    btnMoveNext.ImageUrl = "../images/Next.gif";

                    btnMoveLast.Enabled = true;
                    btnMoveLast.ImageUrl = "../images/Last.gif";
                }
            }
        }
    }
}
