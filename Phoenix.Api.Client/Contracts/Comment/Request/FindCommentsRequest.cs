/*
 * Comment search request; it adds no members beyond the FindRequest base.
 */
using Phoenix.Base.Contracts.Requests;

namespace Phoenix.Contracts.Comment.Request;

public class FindCommentsRequest : FindRequest;
