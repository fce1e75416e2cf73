/*
 * Stores and reads sent message rows through static wrappers around DatabaseConnection and through
 * direct queries on a SuperInventoryContext created per call. List, GetSentMessage and the paging
 * List return whole SentMessageEntity objects, read fully before the context is disposed. The
 * paging overload orders by Id, or by a column named in SortData, before skipping and taking one
 * page. RemoveAll clears the table through a condition every row satisfies.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Linq;
using EntityLayer;
using System.Reflection;
using PagingControlProject;

namespace DataLayer
{
    public class SentMessageProvider
    {

        private static readonly log4net.ILog log = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Null returns false; otherwise the entity is passed on as given, with no Id assigned
        /// here, unlike ProductSubCategoryProvider.Add.
        /// </summary>
        public static bool Add(SentMessageEntity sentMessage)
        {
            if(sentMessage == null)
            {
                return false;
            }
            return DatabaseConnection.Add<SentMessageEntity>(sentMessage);
        }
        /// <summary>
        /// Updates the row whose Id matches the entity; null returns false without a call.
        /// </summary>
        public static bool Modify(SentMessageEntity sentMessage)
        {
            
            if (sentMessage == null)
            {
                return false;
            }
            return DatabaseConnection.Modify<SentMessageEntity>(sentMessage, p => p.Id == sentMessage.Id);
        }
        public static bool Remove(SentMessageEntity sentMessage)
        {
            return DatabaseConnection.Remove<SentMessageEntity>(p => p.Id == sentMessage.Id);
        }
        public static bool RemoveAll()
        {
            // The condition p => true matches every row, so the whole table is deleted.
            return DatabaseConnection.Remove<SentMessageEntity>(p => true);
        }
        public static List<SentMessageEntity> List(Expression<Func<SentMessageEntity, bool>> condition)
        {
            var list = new List<SentMessageEntity>();
            using (var contex = SuperInventoryContext.GetObject(DatabaseConnection.ConnectionString))
            {
                // Each row is wrapped in an anonymous object and unwrapped in the loop, so the
                // list holds the entities the query produced, all read before the context is
                // disposed.
                var messages = from p in contex.SentMessage.Where(condition) select new { SentMessageEntity = p };
                foreach (var i in messages)
                {
                    list.Add(i.SentMessageEntity);
                }
            }
            return list;
        }
        /// <summary>
        /// Gives the same rows as List(condition), built with a single ToList call.
        /// </summary>
        public static List<SentMessageEntity> GetSentMessage(System.Linq.Expressions.Expression<Func<SentMessageEntity, bool>> condition)
        {
            List<SentMessageEntity> listMessage = new List<SentMessageEntity>();
            using (var contex = SuperInventoryContext.GetObject(DatabaseConnection.ConnectionString))
            {
                listMessage = contex.SentMessage.Where(condition).ToList();
            }
            return listMessage;
        }


        /// <summary>
        /// Paged form of List: filter, order, skip startingIndex and take numberOfRecords, so 0 and
        /// 25 return the first 25 matching messages. sortData must be null or a SortData, or the
        /// cast throws.
        /// </summary>
        public static List<SentMessageEntity> List(System.Linq.Expressions.Expression<Func<SentMessageEntity, bool>> condition, int startingIndex, int numberOfRecords, object sortData)
        {

            SortData data = (SortData)sortData;
            var listMessage = new List<SentMessageEntity>();
            using (var contex = SuperInventoryContext.GetObject(DatabaseConnection.ConnectionString))
            {
                // Without sort data or a direction the page follows the Id order.
                if ((data == null) || (data.ListSortDirection == null))
                {
                    var idOrderedMessages = (from p in contex.SentMessage.Where(condition).OrderBy(p => p.Id).Skip(startingIndex)
                                             .Take(numberOfRecords)
                                             select new { Message = p });
                    foreach (var i in idOrderedMessages)
                    {
                        listMessage.Add(i.Message);
                    }
                    return listMessage;
                }

                // A column name that is not a SentMessageEntity property yields an empty page.
                var typeProperty = typeof(SentMessageEntity).GetProperty(data.ColumnName);
                if (typeProperty == null)
                {
                    return new List<SentMessageEntity>();
                }

                ParameterExpression parameter = Expression.Parameter(typeof(SentMessageEntity), "u");
                // Converting the property to object lets one lambda type sort columns of any type.
                var orderExpresion = Expression.Lambda<System.Func<SentMessageEntity, object>>(Expression.Convert(Expression.Property(parameter, data.ColumnName), typeof(object)), parameter);

                if (data.ListSortDirection == System.ComponentModel.ListSortDirection.Ascending)
                {

                    var ascendingMessages = from p in contex.SentMessage.OrderBy(orderExpresion).Where(condition).Skip(startingIndex).Take(numberOfRecords)
                                            select new { Message = p };
                    foreach (var i in ascendingMessages)
                    {
                        listMessage.Add(i.Message);
                    }
                    return listMessage;
                }
                // Any direction other than Ascending sorts descending.
                var descendingMessages = (from p in contex.SentMessage.OrderByDescending(orderExpresion).Where(condition).Skip(startingIndex).Take(numberOfRecords)
                                          select new { Message = p });
                foreach (var i in descendingMessages)
                {
                    listMessage.Add(i.Message);
                }
                return listMessage;
            }
        }

        public static bool IsExist(System.Linq.Expressions.Expression<System.Func<ProductEntity, bool>> condition)
        {
            return DatabaseConnection.IsExist<ProductEntity>(condition);
        }
    }
}
