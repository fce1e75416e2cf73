/*
 * Builds company-scoping predicates for four entity types, for use as EF Core Where filters that
 * translate to SQL. Each method reads the separate-customers flag and the selected company id
 * once, when it is called, and bakes both into the returned expression. A predicate built before
 * the selected company changes therefore keeps filtering by the old company.
 */
using CommonLib;
using DataLayer.Migrations;
using EntityLayer;
using Microsoft.Data.SqlClient;
using Microsoft.EntityFrameworkCore;
using System.Data.Common;
using System.Linq.Expressions;
namespace DataLayer.DataProvider
{
    internal static class CommonProviderFunc
    {
        /// <summary>
        /// With the flag off, every row passes. With it on, a row passes when its CompanyId equals
        /// the selected company or is null or empty, so shared records stay visible. Example: with
        /// "A" selected, rows with "A" and "" are kept and a row with "B" is dropped.
        /// </summary>
        internal static Expression<Func<ProductEntity, bool>> GetExpressionForCompanyWithProductEntity()
        {

            bool isEveryCompanyHasSeparateCustomers = Common.CommonInfo.IsSeparateCustomersForEveryCompany;
            string companyId = Common.CommonInfo.SelectedCompanyId;

            return x => !isEveryCompanyHasSeparateCustomers ||
                       (isEveryCompanyHasSeparateCustomers && (x.CompanyId == companyId || string.IsNullOrEmpty(x.CompanyId)));
        }
        internal static Expression<Func<TransactionBodyEntity, bool>> GetExpressionForCompanyWithTransactionBody()
        {

            bool isEveryCompanyHasSeparateCustomers = Common.CommonInfo.IsSeparateCustomersForEveryCompany;
            string companyId = Common.CommonInfo.SelectedCompanyId;

            return x => !isEveryCompanyHasSeparateCustomers ||
                       (isEveryCompanyHasSeparateCustomers && (x.CompanyId == companyId || string.IsNullOrEmpty(x.CompanyId)));
        }
        internal static Expression<Func<PartnerEntity, bool>> GetExpressionForCompanyWithParty()
        {

            bool isEveryCompanyHasSeparateCustomers = Common.CommonInfo.IsSeparateCustomersForEveryCompany;
            string companyId = Common.CommonInfo.SelectedCompanyId;

            return x => !isEveryCompanyHasSeparateCustomers ||
                       (isEveryCompanyHasSeparateCustomers && (x.CompanyId == companyId || string.IsNullOrEmpty(x.CompanyId)));
        }

        /// <summary>
        /// Applies the same rule as the other three methods, here to transaction heads.
        /// </summary>
        internal static Expression<Func<TransactionHeadEntity, bool>> GetExpressionForCompany()
        {

            bool isEveryCompanyHasSeparateCustomers = Common.CommonInfo.IsSeparateCustomersForEveryCompany;
            string companyId= Common.CommonInfo.SelectedCompanyId;

            return x => !isEveryCompanyHasSeparateCustomers ||
                       (isEveryCompanyHasSeparateCustomers && (x.CompanyId == companyId || string.IsNullOrEmpty(x.CompanyId)));
        }
    }
}
