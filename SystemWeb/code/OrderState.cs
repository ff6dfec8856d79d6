/*
 * Marks an order paid by setting status 1 through OrderBLL.UpdateOrderState and returns its
 * result. If any exception is thrown, it returns 0 instead.
 */
using System;
using SystemBLL.Order;
using SystemModel.Order;

/// <summary>
/// 订单状态
/// </summary>
public class OrderState
{
    /// <summary>
    /// 订单置为成功（status=1）
    /// </summary>
    public static int OrderUpdateState(string billNo)
    {
        try
        {
            OrderModel model = new OrderModel();
            model.status = 1;
            model.orderNo = billNo;
            return OrderBLL.UpdateOrderState(model);
        }
        catch
        {
            return 0;
        }
    }
}
