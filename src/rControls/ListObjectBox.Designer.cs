using System;
using System.Drawing;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;

namespace DraneTro.rControls
{
    partial class ListObjectBox : ListBox
    {
        /// <summary> 
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }

       //ListObject相当于列表 <key,value>格式用来保存要显示的Object和当前序号
        private System.Collections.Generic.Dictionary<int, object> _ListObject = new Dictionary<int, object>();

       //绑定的对象数组
        public System.Collections.ArrayList BindObjects
        {
            get
            {
                System.Collections.ArrayList arl = new System.Collections.ArrayList();

                if (_ListObject != null)
                {
                    foreach (object o in _ListObject.Values)
                    {
                        arl.Add(o);
                    }
                }
                return arl;
            }
            set
            {
                if (value != null)
                {
                    this.BeginUpdate();
                    //逐个Object添加到数据表中,数据表绑定
                    foreach (object o in value)
                    {
                        DataRow dr;
                        if (o == null) { continue; }
                        dr = dt.NewRow();
                        dr[Member] = o.ToString();
                        int id = this.GetMaxID();//获取当前ID最大值，用来保存序号
                        dr[Key] = id;
                        _ListObject.Add(id, o);//保存到objlist
                        dt.Rows.Add(dr);//数据行添加到数据表
                    }
                    this.EndUpdate();
                }
            }
        }

       //创建数组
        public static System.Collections.ArrayList CreateList(object list)
        {
            System.Collections.ArrayList arl = new System.Collections.ArrayList();

            if (list != null)
            {
                foreach (object p in (System.Collections.IEnumerable)list)
                {
                    arl.Add(p);
                }
                return arl;
            }
            else
            {
                return arl;
            }
        }

        /// <summary>
        /// 多颜色模式
        /// </summary>
        private bool ismutixcolor = false;
        /// <summary>
        /// 多颜色模式
        /// </summary>
        public bool IsMutixColor
        {
            get { return ismutixcolor; }
            set { ismutixcolor = value; }
        }

       //保存选中的个数
        public int SelectCount()
        {
            int i;
            if (this.SelectedItems != null)
            {
                i = this.SelectedItems.Count;
            }
            else
            {
                i = 0;
            }

            return i;
        }

       //刷新
        public void Uplistdate()
        {
            try
            {
                this.BeginUpdate();
                //逐个查询object存储表
                lock (_ListObject)
                {
                    foreach (KeyValuePair<int, object> de in _ListObject)
                    {
                        //根据字符的ID查询数据表
                        foreach (DataRow dr in dt.Rows)
                        {
                            //对比object序号和Key是否一致，刷新
                            if (de.Key == (int)dr[Key])
                            {
                                dr[Member] = de.Value.ToString();//修改数据表
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                throw e;
            }
            finally
            {
                this.EndUpdate();
            }
        }

       //添加
        public void AddObject(object o)
        {
            if (o == null)
            {
                throw (new Exception("要添加对象不能为空!"));
            }

            DataRow newrow = dt.NewRow();

            int i = this.GetMaxID();//获取最大序号

            newrow[Member] = o.ToString();
            newrow[Key] = i;
            _ListObject.Add(i, o);
            dt.Rows.Add(newrow);
            this.Update();
        }

       //移除指定对象
        public void RemoveObject(object o)
        {
            lock (_ListObject)
            {
                if (_ListObject.ContainsValue(o))
                {
                    foreach (KeyValuePair<int, object> de in _ListObject)
                    {
                        if (de.Value.Equals(o))
                        {
                            for (int i = 0; i < this.dt.Rows.Count; i++)
                            {
                                if ((int)this.dt.Rows[i][Key] == de.Key)
                                {
                                    dt.Rows.RemoveAt(i);
                                    break;
                                }
                            }
                            _ListObject.Remove(de.Key);//从列表中移除
                            break;
                        }
                    }
                }
            }
            this.Update();
        }

        //移除选中对象
        public void RemoveSelected()
        {
            System.Collections.Generic.List<int> idlist = new System.Collections.Generic.List<int>();//保存当前选中对象id

            foreach (System.Data.DataRowView dr in this.SelectedItems)//读取选中对象
            {
                int id = (int)dr[Key];
                idlist.Add(id);
            }
            lock (_ListObject)
            {
                foreach (int i in idlist)
                {
                    if (_ListObject.ContainsKey(i))  //从列表中删除对象
                    {
                        _ListObject.Remove(i);
                    }

                    foreach (DataRow dr in this.dt.Rows)
                    {
                        if (i == (int)dr[Key])
                        {
                            dt.Rows.Remove(dr);
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 移除所有
        /// </summary>
        public void RemoveAll()
        {
            lock (_ListObject)
            {
                this.dt.Rows.Clear();   //移出数据表内容
                this._ListObject.Clear();   //清空对象数据
            }
        }

        /// <summary>
        /// 选中的单个Object对象
        /// </summary>
        public object SelectObject
        {
            get
            {

                object o = null;
                if (this.SelectedValue != null)
                {
                    int id = (int)this.SelectedValue;
                    if (_ListObject.Keys.Contains(id))
                    {
                        o = _ListObject[id];
                    }
                }
                return o;
            }

        }
        public System.Collections.ArrayList SelectObjects
        {
            get
            {
                System.Collections.ArrayList l = new System.Collections.ArrayList();
                System.Collections.Generic.List<int> idlist = new System.Collections.Generic.List<int>();
                //遍历选中对象
                foreach (object o in SelectedItems)
                {
                    System.Data.DataRowView dr = o as System.Data.DataRowView;
                    if ((dr != null) && (dr.Row != null))
                    {
                        idlist.Add((int)dr.Row[Key]);
                    }
                }
                //将对象添加到列表
                foreach (int i in idlist)
                {
                    if (_ListObject.Keys.Contains(i))
                    {
                        l.Add(_ListObject[i]);
                    }
                }
                return l;
            }
        }

        //设置选中Object对象
        public void SetSelect(object item)
        {
            //遍历OBJ数据表，设置取消选中
            for (int index = 0; index < Items.Count; index++)
            {
                SetSelected(index, false);
            }

            if (!_ListObject.ContainsValue(item))
            {
                return;
            }
            //遍历集合
            System.Collections.Generic.IEnumerable<int> list = this._ListObject.Where(q => q.Value.Equals(item)).Select(q => q.Key);
            foreach (int o in list)
            {
                this.SelectedValue = o;
                break;
            }
        }

        public void SetSelects(System.Collections.IEnumerable list)
        {
            for (int index = 0; index < Items.Count; index++)
            {
                SetSelected(index, false);
            }

            foreach (object item in list)
            {
                if (_ListObject.ContainsValue(item))
                {
                    IEnumerable<int> result = (from q in _ListObject
                                                        where q.Value.Equals(item)
                                                        select q.Key);
                    foreach (int o in result)
                    {
                        this.SelectedValue = o;
                        break;
                    }
                }
            }
        }
        //获取最大ID值
        private int GetMaxID()
        {
            int id = 0;
            if (_ListObject.Count != 0)
            {
                id = _ListObject.Keys.Max() + 1;
            }
            else
            {
                id = 1;
            }
            return id;
        }

        //创建数据表
        private DataTable dt;   //数据表

        private DataTable createtable()
        {
            //初始化数据表
            dt = new DataTable();
            dt.Columns.Add(Key, typeof(int));   //添加列-序号（int）
            dt.Columns.Add(Member, typeof(string));     //添加列-名称（string）
            this.DataSource = dt;   //绑定数据表
            this.DisplayMember = Member;    //显示为数据表-名称为member的数据列
            this.ValueMember = Key; //选中值为数据表key序号的数据列

            return dt;  //返回数据表列表
        }

        private void ListBoxA_DrawItem(object sender, DrawItemEventArgs e)
        {
            try
            {
                e.DrawBackground();
                string text;
                Brush itemColor = Brushes.Black;
                if (e.Index > -1)
                {
                    text = "";
                    if (Items.Count > e.Index)
                    {
                        text = (this.Items[e.Index] as System.Data.DataRowView)[Member].ToString();
                    }

                    if (ismutixcolor)
                    {
                        if (text.Length > 1)
                        {
                            string gt = text.Substring(0, 2);

                            if (gt == Resource.ColorRed)
                            {
                                itemColor = Brushes.Red;
                            }
                            else if (gt == Resource.ColorGreen)
                            {
                                itemColor = Brushes.Green;
                            }
                            else if (gt == Resource.ColorGray)
                            {
                                itemColor = Brushes.Gray;
                            }
                        }
                    }

                    e.Graphics.DrawString(text, e.Font, itemColor, e.Bounds, StringFormat.GenericDefault);
                }
            }
            catch
            {
            }
            e.DrawFocusRectangle();
        }
    }
}
