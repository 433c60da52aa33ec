// Stand-in for SQL Server: command parameters, input and output (SQLite's own take input only).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;

namespace SqlServerStandIn
{
    /// <summary>
    ///     Parameter of the SQL Server stand-in.
    /// </summary>
    public sealed class StandInParameter : DbParameter
    {
        public override DbType DbType { get; set; } = DbType.String;

        public override ParameterDirection Direction { get; set; } = ParameterDirection.Input;

        public override bool IsNullable { get; set; }

        public override string ParameterName { get; set; } = "";

        public override int Size { get; set; }

        public override string SourceColumn { get; set; } = "";

        public override bool SourceColumnNullMapping { get; set; }

        public override DataRowVersion SourceVersion { get; set; } = DataRowVersion.Current;

        public override object Value { get; set; }

        public override void ResetDbType()
        {
            DbType = DbType.String;
        }
    }

    /// <summary>
    ///     Parameter collection of the SQL Server stand-in.
    /// </summary>
    public sealed class StandInParameterCollection : DbParameterCollection
    {
        private readonly List<DbParameter> m_lstParameters = new List<DbParameter>();

        public override int Count
        {
            get { return m_lstParameters.Count; }
        }

        public override object SyncRoot
        {
            get { return m_lstParameters; }
        }

        public override int Add(object value)
        {
            m_lstParameters.Add((DbParameter)value);
            return m_lstParameters.Count - 1;
        }

        public override void AddRange(Array values)
        {
            foreach (object l_objValue in values)
            {
                Add(l_objValue);
            }
        }

        public override void Clear()
        {
            m_lstParameters.Clear();
        }

        public override bool Contains(object value)
        {
            return m_lstParameters.Contains((DbParameter)value);
        }

        public override bool Contains(string value)
        {
            return IndexOf(value) >= 0;
        }

        public override void CopyTo(Array array, int index)
        {
            ((ICollection)m_lstParameters).CopyTo(array, index);
        }

        public override IEnumerator GetEnumerator()
        {
            return m_lstParameters.GetEnumerator();
        }

        public override int IndexOf(object value)
        {
            return m_lstParameters.IndexOf((DbParameter)value);
        }

        public override int IndexOf(string parameterName)
        {
            return m_lstParameters.FindIndex(p => p.ParameterName.TrimStart('@').Equals(parameterName.TrimStart('@'), StringComparison.OrdinalIgnoreCase));
        }

        public override void Insert(int index, object value)
        {
            m_lstParameters.Insert(index, (DbParameter)value);
        }

        public override void Remove(object value)
        {
            m_lstParameters.Remove((DbParameter)value);
        }

        public override void RemoveAt(int index)
        {
            m_lstParameters.RemoveAt(index);
        }

        public override void RemoveAt(string parameterName)
        {
            // A name that is not in the collection makes IndexOf give -1, so List.RemoveAt throws
            // ArgumentOutOfRangeException here, where SqlParameterCollection throws
            // IndexOutOfRangeException.
            m_lstParameters.RemoveAt(IndexOf(parameterName));
        }

        protected override DbParameter GetParameter(int index)
        {
            return m_lstParameters[index];
        }

        protected override DbParameter GetParameter(string parameterName)
        {
            int l_iIndex = IndexOf(parameterName);
            // A name that is not in the collection gives null in this stub, unlike
            // SqlParameterCollection, whose indexer by name throws IndexOutOfRangeException.
            return l_iIndex < 0 ? null : m_lstParameters[l_iIndex];
        }

        protected override void SetParameter(int index, DbParameter value)
        {
            m_lstParameters[index] = value;
        }

        protected override void SetParameter(string parameterName, DbParameter value)
        {
            // As in RemoveAt by name, an unknown name throws ArgumentOutOfRangeException from the
            // list here, not the IndexOutOfRangeException of SqlParameterCollection.
            m_lstParameters[IndexOf(parameterName)] = value;
        }
    }
}
