/*
 * LINQ to SQL entity for rows of dbo.PuPnProLibDataTable. FileName and PathName together form the
 * primary key. Every setter follows the same pattern: if the value is unchanged it does nothing;
 * otherwise it raises PropertyChanging, stores the value, and raises PropertyChanged with the
 * property name. This pattern is what lets the DataContext track changes to each row.
 */
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Data;
using System.Linq.Expressions;
using System.ComponentModel;
using System;

namespace PPProLib_02
{
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.PuPnProLibDataTable")]
	public class PuPnProLibDataTable : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		private string _FileName;
		
		private string _PathName;
		
		private string _Mark;
		
		private string _PartName;
		
		/// <summary>
		/// Storage field for the column mapped through the ExistCount property.
		/// </summary>
		private System.Nullable<int> _Count;
		
		private System.Nullable<int> _InputCount;

		/// <summary>
		/// One shared instance with an empty property name is reused for every PropertyChanging
		/// event, so the event does not say which property changed.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);

		public PuPnProLibDataTable()
		{
		}

		/// <summary>
		/// The key columns are NOT NULL with CanBeNull=false, so both must be set before a row is
		/// inserted.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_FileName", DbType="NVarChar(100) NOT NULL", CanBeNull=false, IsPrimaryKey=true)]
		public string FileName
		{
			get
			{
				return this._FileName;
			}
			set
			{
				// Assigning the same value raises no events and does not mark the row as changed.
				if ((this._FileName != value))
				{
					this.SendPropertyChanging();
					this._FileName = value;
					this.SendPropertyChanged("FileName");
				}
			}
		}

		/// <summary>
		/// Second part of the composite key, allowing up to 350 characters.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_PathName", DbType="NVarChar(350) NOT NULL", CanBeNull=false, IsPrimaryKey=true)]
		public string PathName
		{
			get
			{
				return this._PathName;
			}
			set
			{
				if ((this._PathName != value))
				{
					this.SendPropertyChanging();
					this._PathName = value;
					this.SendPropertyChanged("PathName");
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Mark", DbType="NVarChar(80)")]
		public string Mark
		{
			get
			{
				return this._Mark;
			}
			set
			{
				if ((this._Mark != value))
				{
					this.SendPropertyChanging();
					this._Mark = value;
					this.SendPropertyChanged("Mark");
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_PartName", DbType="NVarChar(400)")]
		public string PartName
		{
			get
			{
				return this._PartName;
			}
			set
			{
				if ((this._PartName != value))
				{
					this.SendPropertyChanging();
					this._PartName = value;
					this.SendPropertyChanged("PartName");
				}
			}
		}

		/// <summary>
		/// The Storage attribute ties this property to _Count. The lifted != treats null and null
		/// as equal, so setting null twice raises nothing, while null and 5 differ.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Count", DbType="Int")]
		public Nullable<int> ExistCount
		{
			get
			{
				return this._Count;
			}
			set
			{
				if ((this._Count != value))
				{
					this.SendPropertyChanging();
					this._Count = value;
					this.SendPropertyChanged("ExistCount");
				}
			}
		}

		/// <summary>
		/// Nullable counter; assigning null clears the column.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_InputCount", DbType="Int")]
		public Nullable<int> InputCount
		{
			get
			{
				return this._InputCount;
			}
			set
			{
				if ((this._InputCount != value))
				{
					this.SendPropertyChanging();
					this._InputCount = value;
					this.SendPropertyChanged("InputCount");
				}
			}
		}

		public event PropertyChangingEventHandler PropertyChanging;

		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// This does nothing when there are no subscribers.
		/// </summary>
		protected virtual void SendPropertyChanging()
		{
			if ((this.PropertyChanging != null))
			{
				this.PropertyChanging(this, emptyChangingEventArgs);
			}
		}

		/// <summary>
		/// A new args object is built for each change because it carries the property name.
		/// </summary>
		protected virtual void SendPropertyChanged(String propertyName)
		{
			if ((this.PropertyChanged != null))
			{
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
	}
}
