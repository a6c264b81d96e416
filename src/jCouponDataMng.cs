/*
 * Coupon table; Get returns the first row of a type, or null.
 */
using System.Collections.Generic;

public class jCouponDataMng : jDataMng
{
    public List<CouponData> DataList = new List<CouponData>();

    public CouponData Get(string couponType)
    {
        return DataList.Find(d => d.CouponType == couponType);
    }
}
