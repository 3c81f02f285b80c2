/*
 * Lets the user choose one of five window operations for the plugin and stores the choice as a
 * combo-box index under "ToolType" in the plugin's ModuleData. The constructor builds the
 * controls, keeps the data and loads the stored index. Setting that index fires the change
 * handler, which shows the matching icon. The OK handler writes the index back into the same
 * ModuleData object.
 */
using System;
using System.Windows.Forms;

namespace TalsaZa.ZWheel.Plugin
{

	public class WinToolsSetup : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Button btnAccept;
		private System.Windows.Forms.PictureBox picToolType;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.ComboBox cmbToolType;

		private System.ComponentModel.Container components = null;

		protected ModuleData m_ModuleData;

		#region .ctor / Dispose
		
		/// <summary>
		/// .ctor
		/// </summary>
		/// <param name="data">Pluginの設定データ。<para />ファイルから読み込んだままのモノ</param>
		public WinToolsSetup( ModuleData data ) : base()
		{
			// If setup fails, the controls built so far are disposed before the exception is
			// rethrown.
			try
			{
				// ヘブロを初期化
				InitializeComponent();

				// 設定データを保持
				m_ModuleData = data;

				// 設定値を反映
				LoadSetting();
			}
			catch
			{
				Dispose( true );
				throw;
			}
		}
		
		private void DisposeComponents()
		{
			if ( components != null )
			{
				components.Dispose();
			}
		}

		#endregion
		
		#region Visual-Studio!!
		
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = null;


			resources = new System.ComponentModel.ComponentResourceManager( typeof( WinToolsSetup ) );
			this.btnAccept = new System.Windows.Forms.Button();
			this.picToolType = new System.Windows.Forms.PictureBox();
			this.btnCancel = new System.Windows.Forms.Button();
			this.cmbToolType = new System.Windows.Forms.ComboBox();
			((System.ComponentModel.ISupportInitialize)(this.picToolType)).BeginInit();
			this.SuspendLayout();
			// 
			// btnAccept
			// 
			this.btnAccept.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnAccept.Location = new System.Drawing.Point( 87, 50 );
			this.btnAccept.Name = "btnAccept";
			this.btnAccept.Size = new System.Drawing.Size( 75, 23 );
			this.btnAccept.TabIndex = 19;
			this.btnAccept.Text = "OK";
			this.btnAccept.UseVisualStyleBackColor = true;
			this.btnAccept.Click += new System.EventHandler( this.btnAccept_Click );
			// 
			// picToolType
			// 
			this.picToolType.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
			this.picToolType.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.picToolType.Location = new System.Drawing.Point( 14, 9 );
			this.picToolType.Name = "picToolType";
			this.picToolType.Size = new System.Drawing.Size( 28, 28 );
			this.picToolType.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.picToolType.TabIndex = 21;
			this.picToolType.TabStop = false;
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point( 168, 50 );
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size( 75, 23 );
			this.btnCancel.TabIndex = 20;
			this.btnCancel.Text = "キャンセル";
			this.btnCancel.UseVisualStyleBackColor = true;
			// 
			// cmbToolType
			// 
			this.cmbToolType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbToolType.FormattingEnabled = true;
			this.cmbToolType.Items.AddRange( new object[] { "ウィンドウを最小化", "ウィンドウを戻す", "ウィンドウを最大化", "ウィンドウを閉じる", "ウィンドウを最前面" } );
			this.cmbToolType.Location = new System.Drawing.Point( 60, 13 );
			this.cmbToolType.Name = "cmbToolType";
			this.cmbToolType.Size = new System.Drawing.Size( 183, 20 );
			this.cmbToolType.TabIndex = 22;
			this.cmbToolType.SelectedIndexChanged += new System.EventHandler( this.cmbToolType_Value );
			// 
			// WinToolsSetup
			// 
			this.AcceptButton = this.btnAccept;
			this.AutoScaleDimensions = new System.Drawing.SizeF( 6F, 12F );
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size( 255, 82 );
			this.Controls.Add( this.cmbToolType );
			this.Controls.Add( this.btnAccept );
			this.Controls.Add( this.picToolType );
			this.Controls.Add( this.btnCancel );
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Icon = ( (System.Drawing.Icon)( resources.GetObject( "$this.Icon" ) ) );
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "WinToolsSetup";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "ウィンドウ操作の設定";
			( (System.ComponentModel.ISupportInitialize)( this.picToolType ) ).EndInit();
			this.ResumeLayout( false );

		}

		#endregion

		#region Original Func
		/// <summary>
		/// 設定値をロードする
		/// </summary>
		/// <remarks>コンストラクタでコールされています。</remarks>
		/// <returns>処理が全部うまくいったら true。</returns>
		protected bool LoadSetting()
		{
			bool rc = true;

			// The stored value must convert to 0–4, matching the five combo items. A missing key
			// selects the first item.
			if ( m_ModuleData.ContainsKey( "ToolType" ) )
				{ cmbToolType.SelectedIndex = Convert.ToInt32( m_ModuleData[ "ToolType" ] ); }
			else
				{ cmbToolType.SelectedIndex = 0; }

			return rc;
		}

		/// <summary>
		/// 設定値をセーブする
		/// </summary>
		/// <remarks>OKボタンハンドラからコールされています。</remarks>
		/// <returns>処理が全部うまくいったら true。</returns>
		protected bool SaveSetting()
		{
			bool rc = true;

			// Stores the index as an int under the same key that LoadSetting reads.
			m_ModuleData[ "ToolType" ] = cmbToolType.SelectedIndex;

			return rc;
		}
		#endregion

		#region Event Handler

		/// <summary>
		/// ツール種別が変更された時に呼ばれます
		/// </summary>
		protected void cmbToolType_Value( object sender, EventArgs e )
		{
			System.ComponentModel.ComponentResourceManager resources = null;
			// The images come from the WinTools type's resources, not from this form's own.
			resources = new System.ComponentModel.ComponentResourceManager( typeof( WinTools ) );
			// The key ends in the selected index, so index 2 loads "Img.BtnEnter2".
			picToolType.Image = ( (System.Drawing.Bitmap)( resources.GetObject( "Img.BtnEnter" + cmbToolType.SelectedIndex ) ) );
		}

		/// <summary>
		/// OKボタンが押された時に呼ばれます
		/// </summary>
		protected void btnAccept_Click( object sender, EventArgs e )
		{
			// SaveSetting as shown always returns true. A false result would set None and keep the
			// dialog open.
			if ( SaveSetting() )
				{ this.DialogResult = DialogResult.OK; }
			else
				{ this.DialogResult = DialogResult.None; }
		}

		#endregion

		#region Override Func

		/// <summary>
		/// 破棄します
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if ( disposing )
			{
				// The finally block makes sure the base form is disposed even if releasing
				// components throws.
				try
				{
					DisposeComponents();
				}
				finally
				{
					base.Dispose( true );
				}
			}
			else
			{
				base.Dispose( false );
			}
		}

		#endregion

	}
}
