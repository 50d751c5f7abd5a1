/*
 * Gathers live figures from every pool that has registered a data-producing callback, then sums or
 * formats them on request. Each query calls every registered callback afresh, so results are
 * snapshots taken at call time and cost one callback per pool. Nothing is cached, and
 * registrations are never removed.
 */
using System;
using System.Collections.Generic;

namespace Common {
    /// <summary>
    /// 简单对象池的统计及诊断模块
    /// </summary>
    public static class SimplePoolStatistics {
        /// <summary>
        /// Callbacks are kept in registration order, and every report and sum walks them in that
        /// order.
        /// </summary>
        private static List<Func<SimplePoolStatisticsData>> statisticsActionList = new List<Func<SimplePoolStatisticsData>>();

        /// <summary>
        /// (提供给内部对象)注册统计事件
        /// </summary>
        public static void Register(Func<SimplePoolStatisticsData> statisticsAction) {
            statisticsActionList.Add(statisticsAction);
        }

        /// <summary>
        /// 获取统计信息列表
        /// </summary>
        public static void GetPoolStatisticsDataList(List<SimplePoolStatisticsData> list) {
            // A null list is ignored rather than raising; otherwise any previous contents are
            // discarded before filling.
            if (list == null) return;

            list.Clear();
            for (int i = 0; i < statisticsActionList.Count; i++) {
                list.Add(statisticsActionList[i]());
            }
        }

        /// <summary>
        /// 获取所有实例总数量
        /// </summary>
        public static long GetTotalCount() {
            long count = 0L;
            for (int i = 0; i < statisticsActionList.Count; i++) {
                var statisticsData = statisticsActionList[i]();
                // A pool's live instances are creations minus destructions, e.g. 120 created and
                // 100 destroyed counts as 20.
                count += (statisticsData.TotalCreate - statisticsData.TotalDestory);
            }
            return count;
        }

        /// <summary>
        /// 获取池中对象总数量
        /// </summary>
        public static long GetTotalSpareCount() {
            long count = 0L;
            for (int i = 0; i < statisticsActionList.Count; i++) {
                count += statisticsActionList[i]().SpareCurrent;
            }
            return count;
        }

        /// <summary>
        /// 获取简单对象池的状态信息
        /// </summary>
        public static string GetPoolsInfo() {
            var sb = StringUtils.newStringBuilder;
            // If no builder is obtained, the dump is an empty string.
            if (sb != null) {
                sb.AppendLine("Dump SimplePool begin:");

                for (int i = 0; i < statisticsActionList.Count; i++) {
                    var statisticsData = statisticsActionList[i]();
                    // Writes one line per pool, using the same live count as GetTotalCount.
                    sb.Append(statisticsData.PoolName).Append(" count = ").Append(statisticsData.TotalCreate - statisticsData.TotalDestory).AppendLine();
                }

                sb.AppendLine("Dump SimplePool end.");

                return sb.ToString();
            }

            return string.Empty;
        }
    }
}
